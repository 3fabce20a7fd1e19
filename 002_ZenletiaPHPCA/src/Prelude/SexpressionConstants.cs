/*
 * Holds a shared pool of prebuilt s-expression atoms and a block of Compound references as public
 * static fields, so other code can read a ready IntegerAtom or StringAtom by field name instead of
 * building a new one each time. Every IntAtom field name ends with the number its IntegerAtom is
 * built from, but the declaration order skips around and the set of values has gaps between its
 * runs. Two StringAtom fields hold fixed literals, and 179 CompoundSlot fields start out null. No
 * field is readonly, so any code may replace a value, and every later reader sees the replacement.
 * The class has no methods or instance state, so all use is through direct field reads and writes.
 */
namespace Zenletia.PHPCA.Prelude
{
	using System;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

	/// <summary>
	/// The Serializable attribute marks instances as serializable, but every field here is static,
	/// and static fields are not part of an instance's serialized state. Values stored in these
	/// fields at run time therefore stay in the running process and do not travel with a serialized
	/// instance. The class declares no constructor, so the default public one lets code create
	/// instances that carry no data.
	/// </summary>
	[Serializable]
	public class SexpressionConstants
	{
		/// <summary>
		/// Field initializers run top to bottom before the first read of any static field. Without
		/// a static constructor, the runtime may run them earlier than that first read, but not
		/// later. Each IntAtom field is built once, and the same object goes to every reader. If
		/// IntegerAtom allows changes, code that alters an atom it got from here would alter it for
		/// every other user too. The L suffix makes 1L a long literal.
		/// </summary>
		public static IntegerAtom IntAtom1 = new IntegerAtom(1L);

		public static IntegerAtom IntAtom2 = new IntegerAtom(2L);

		public static IntegerAtom IntAtom3 = new IntegerAtom(3L);

		public static IntegerAtom IntAtom4 = new IntegerAtom(4L);

		public static IntegerAtom IntAtom5 = new IntegerAtom(5L);

		public static IntegerAtom IntAtom6 = new IntegerAtom(6L);

		public static IntegerAtom IntAtom7 = new IntegerAtom(7L);

		public static IntegerAtom IntAtom8 = new IntegerAtom(8L);

		public static IntegerAtom IntAtom9 = new IntegerAtom(9L);

		public static IntegerAtom IntAtom10 = new IntegerAtom(10L);

		public static IntegerAtom IntAtom11 = new IntegerAtom(11L);

		public static IntegerAtom IntAtom12 = new IntegerAtom(12L);

		public static IntegerAtom IntAtom13 = new IntegerAtom(13L);

		public static IntegerAtom IntAtom14 = new IntegerAtom(14L);

		public static IntegerAtom IntAtom15 = new IntegerAtom(15L);

		public static IntegerAtom IntAtom16 = new IntegerAtom(16L);

		public static IntegerAtom IntAtom17 = new IntegerAtom(17L);

		public static IntegerAtom IntAtom18 = new IntegerAtom(18L);

		public static IntegerAtom IntAtom19 = new IntegerAtom(19L);

		public static IntegerAtom IntAtom20 = new IntegerAtom(20L);

		public static IntegerAtom IntAtom21 = new IntegerAtom(21L);

		public static IntegerAtom IntAtom22 = new IntegerAtom(22L);

		public static IntegerAtom IntAtom23 = new IntegerAtom(23L);

		public static IntegerAtom IntAtom24 = new IntegerAtom(24L);

		public static IntegerAtom IntAtom25 = new IntegerAtom(25L);

		public static IntegerAtom IntAtom26 = new IntegerAtom(26L);

		public static IntegerAtom IntAtom27 = new IntegerAtom(27L);

		public static IntegerAtom IntAtom28 = new IntegerAtom(28L);

		public static IntegerAtom IntAtom29 = new IntegerAtom(29L);

		public static IntegerAtom IntAtom30 = new IntegerAtom(30L);

		public static IntegerAtom IntAtom31 = new IntegerAtom(31L);

		public static IntegerAtom IntAtom32 = new IntegerAtom(32L);

		public static IntegerAtom IntAtom33 = new IntegerAtom(33L);

		public static IntegerAtom IntAtom34 = new IntegerAtom(34L);

		public static IntegerAtom IntAtom35 = new IntegerAtom(35L);

		public static IntegerAtom IntAtom36 = new IntegerAtom(36L);

		public static IntegerAtom IntAtom37 = new IntegerAtom(37L);

		public static IntegerAtom IntAtom38 = new IntegerAtom(38L);

		public static IntegerAtom IntAtom39 = new IntegerAtom(39L);

		public static IntegerAtom IntAtom40 = new IntegerAtom(40L);

		public static IntegerAtom IntAtom41 = new IntegerAtom(41L);

		public static IntegerAtom IntAtom42 = new IntegerAtom(42L);

		public static IntegerAtom IntAtom43 = new IntegerAtom(43L);

		public static IntegerAtom IntAtom44 = new IntegerAtom(44L);

		public static IntegerAtom IntAtom45 = new IntegerAtom(45L);

		/// <summary>
		/// The first run covers 1 through 46 without a break. Values 47 and 48 are declared much
		/// further down, after 67, so finding a value means going by field name rather than by
		/// position in the file.
		/// </summary>
		public static IntegerAtom IntAtom46 = new IntegerAtom(46L);

		/// <summary>
		/// A second run jumps from 46 to 400 and goes through 410 with no value skipped, and then
		/// the next field drops back to 52.
		/// </summary>
		public static IntegerAtom IntAtom400 = new IntegerAtom(400L);

		public static IntegerAtom IntAtom401 = new IntegerAtom(401L);

		public static IntegerAtom IntAtom402 = new IntegerAtom(402L);

		public static IntegerAtom IntAtom403 = new IntegerAtom(403L);

		public static IntegerAtom IntAtom404 = new IntegerAtom(404L);

		public static IntegerAtom IntAtom405 = new IntegerAtom(405L);

		public static IntegerAtom IntAtom406 = new IntegerAtom(406L);

		public static IntegerAtom IntAtom407 = new IntegerAtom(407L);

		public static IntegerAtom IntAtom408 = new IntegerAtom(408L);

		public static IntegerAtom IntAtom409 = new IntegerAtom(409L);

		public static IntegerAtom IntAtom410 = new IntegerAtom(410L);

		/// <summary>
		/// Values 52, 50, 51 and 49 are declared in that order, followed by 62 to 67, so
		/// declaration order is not numeric order. Initializers run in declaration order, so any
		/// side effect an IntegerAtom constructor may have happens in this sequence, for example 52
		/// before 49.
		/// </summary>
		public static IntegerAtom IntAtom52 = new IntegerAtom(52L);

		public static IntegerAtom IntAtom50 = new IntegerAtom(50L);

		public static IntegerAtom IntAtom51 = new IntegerAtom(51L);

		public static IntegerAtom IntAtom49 = new IntegerAtom(49L);

		public static IntegerAtom IntAtom62 = new IntegerAtom(62L);

		public static IntegerAtom IntAtom63 = new IntegerAtom(63L);

		public static IntegerAtom IntAtom64 = new IntegerAtom(64L);

		public static IntegerAtom IntAtom65 = new IntegerAtom(65L);

		public static IntegerAtom IntAtom66 = new IntegerAtom(66L);

		public static IntegerAtom IntAtom67 = new IntegerAtom(67L);

		/// <summary>
		/// 47 and 48 fill the span between 46 and 49. Together with the fields above, every value
		/// from 1 to 52 has a field, while 53 through 61 do not.
		/// </summary>
		public static IntegerAtom IntAtom47 = new IntegerAtom(47L);

		public static IntegerAtom IntAtom48 = new IntegerAtom(48L);

		/// <summary>
		/// The 100 run goes through 116 here and continues to 124 further down. There, 121 to 124
		/// are declared first, then 120, then 117 to 119.
		/// </summary>
		public static IntegerAtom IntAtom100 = new IntegerAtom(100L);

		public static IntegerAtom IntAtom101 = new IntegerAtom(101L);

		public static IntegerAtom IntAtom102 = new IntegerAtom(102L);

		public static IntegerAtom IntAtom103 = new IntegerAtom(103L);

		public static IntegerAtom IntAtom104 = new IntegerAtom(104L);

		public static IntegerAtom IntAtom105 = new IntegerAtom(105L);

		public static IntegerAtom IntAtom106 = new IntegerAtom(106L);

		public static IntegerAtom IntAtom107 = new IntegerAtom(107L);

		public static IntegerAtom IntAtom108 = new IntegerAtom(108L);

		public static IntegerAtom IntAtom109 = new IntegerAtom(109L);

		public static IntegerAtom IntAtom110 = new IntegerAtom(110L);

		public static IntegerAtom IntAtom111 = new IntegerAtom(111L);

		public static IntegerAtom IntAtom112 = new IntegerAtom(112L);

		public static IntegerAtom IntAtom113 = new IntegerAtom(113L);

		public static IntegerAtom IntAtom114 = new IntegerAtom(114L);

		public static IntegerAtom IntAtom115 = new IntegerAtom(115L);

		public static IntegerAtom IntAtom116 = new IntegerAtom(116L);

		/// <summary>
		/// 4000 through 4008 sit between the two parts of the 100 run. 4020 stands alone below
		/// them, with no field for 4009 through 4019.
		/// </summary>
		public static IntegerAtom IntAtom4000 = new IntegerAtom(4000L);

		public static IntegerAtom IntAtom4001 = new IntegerAtom(4001L);

		public static IntegerAtom IntAtom4002 = new IntegerAtom(4002L);

		public static IntegerAtom IntAtom4003 = new IntegerAtom(4003L);

		public static IntegerAtom IntAtom4004 = new IntegerAtom(4004L);

		public static IntegerAtom IntAtom4005 = new IntegerAtom(4005L);

		public static IntegerAtom IntAtom4006 = new IntegerAtom(4006L);

		public static IntegerAtom IntAtom4007 = new IntegerAtom(4007L);

		public static IntegerAtom IntAtom4008 = new IntegerAtom(4008L);

		public static IntegerAtom IntAtom121 = new IntegerAtom(121L);

		public static IntegerAtom IntAtom122 = new IntegerAtom(122L);

		public static IntegerAtom IntAtom123 = new IntegerAtom(123L);

		public static IntegerAtom IntAtom124 = new IntegerAtom(124L);

		public static IntegerAtom IntAtom120 = new IntegerAtom(120L);

		public static IntegerAtom IntAtom117 = new IntegerAtom(117L);

		public static IntegerAtom IntAtom118 = new IntegerAtom(118L);

		public static IntegerAtom IntAtom119 = new IntegerAtom(119L);

		/// <summary>
		/// IntAtom4020 is the only field in this class with a value above 4008.
		/// </summary>
		public static IntegerAtom IntAtom4020 = new IntegerAtom(4020L);

		/// <summary>
		/// A StringAtom built from the five-letter literal shown. The field name carries only a
		/// number, so callers must use this exact field to get this literal. Because the instance
		/// is shared, changing the text here changes it for every reader.
		/// </summary>
		public static StringAtom EncodedStringAtom1 = new StringAtom("VJSLD");

		/// <summary>
		/// A StringAtom built from the literal RSObjects. Like the other fields, it is one shared
		/// instance, and because the field is not readonly, any code may replace it.
		/// </summary>
		public static StringAtom RsObjectsAtom = new StringAtom("RSObjects");

		/// <summary>
		/// The 200 run goes from 200 to 220 without a break, resumes at 223 and reaches 232, then
		/// continues with scattered values up to 275. 233 and 234 are declared later, after 275.
		/// </summary>
		public static IntegerAtom IntAtom200 = new IntegerAtom(200L);

		public static IntegerAtom IntAtom201 = new IntegerAtom(201L);

		public static IntegerAtom IntAtom202 = new IntegerAtom(202L);

		public static IntegerAtom IntAtom203 = new IntegerAtom(203L);

		public static IntegerAtom IntAtom204 = new IntegerAtom(204L);

		public static IntegerAtom IntAtom205 = new IntegerAtom(205L);

		public static IntegerAtom IntAtom206 = new IntegerAtom(206L);

		public static IntegerAtom IntAtom207 = new IntegerAtom(207L);

		public static IntegerAtom IntAtom208 = new IntegerAtom(208L);

		public static IntegerAtom IntAtom209 = new IntegerAtom(209L);

		public static IntegerAtom IntAtom210 = new IntegerAtom(210L);

		public static IntegerAtom IntAtom211 = new IntegerAtom(211L);

		public static IntegerAtom IntAtom212 = new IntegerAtom(212L);

		public static IntegerAtom IntAtom213 = new IntegerAtom(213L);

		public static IntegerAtom IntAtom214 = new IntegerAtom(214L);

		public static IntegerAtom IntAtom215 = new IntegerAtom(215L);

		public static IntegerAtom IntAtom216 = new IntegerAtom(216L);

		public static IntegerAtom IntAtom217 = new IntegerAtom(217L);

		public static IntegerAtom IntAtom218 = new IntegerAtom(218L);

		public static IntegerAtom IntAtom219 = new IntegerAtom(219L);

		public static IntegerAtom IntAtom220 = new IntegerAtom(220L);

		public static IntegerAtom IntAtom223 = new IntegerAtom(223L);

		public static IntegerAtom IntAtom224 = new IntegerAtom(224L);

		public static IntegerAtom IntAtom225 = new IntegerAtom(225L);

		public static IntegerAtom IntAtom226 = new IntegerAtom(226L);

		public static IntegerAtom IntAtom227 = new IntegerAtom(227L);

		public static IntegerAtom IntAtom228 = new IntegerAtom(228L);

		public static IntegerAtom IntAtom229 = new IntegerAtom(229L);

		public static IntegerAtom IntAtom230 = new IntegerAtom(230L);

		public static IntegerAtom IntAtom231 = new IntegerAtom(231L);

		public static IntegerAtom IntAtom232 = new IntegerAtom(232L);

		/// <summary>
		/// 1998 and 1999 are declared in the middle of the 200 run, and they are the only fields in
		/// the 1900s range.
		/// </summary>
		public static IntegerAtom IntAtom1998 = new IntegerAtom(1998L);

		public static IntegerAtom IntAtom1999 = new IntegerAtom(1999L);

		public static IntegerAtom IntAtom235 = new IntegerAtom(235L);

		public static IntegerAtom IntAtom236 = new IntegerAtom(236L);

		public static IntegerAtom IntAtom237 = new IntegerAtom(237L);

		/// <summary>
		/// 238 and 239 have no field, so the run restarts at 240.
		/// </summary>
		public static IntegerAtom IntAtom240 = new IntegerAtom(240L);

		public static IntegerAtom IntAtom241 = new IntegerAtom(241L);

		public static IntegerAtom IntAtom242 = new IntegerAtom(242L);

		public static IntegerAtom IntAtom243 = new IntegerAtom(243L);

		public static IntegerAtom IntAtom244 = new IntegerAtom(244L);

		/// <summary>
		/// From here on, single values are skipped: 245, 248, 253 and 255 have no field. After 262,
		/// the run resumes at 268.
		/// </summary>
		public static IntegerAtom IntAtom246 = new IntegerAtom(246L);

		public static IntegerAtom IntAtom247 = new IntegerAtom(247L);

		public static IntegerAtom IntAtom249 = new IntegerAtom(249L);

		public static IntegerAtom IntAtom250 = new IntegerAtom(250L);

		public static IntegerAtom IntAtom251 = new IntegerAtom(251L);

		public static IntegerAtom IntAtom252 = new IntegerAtom(252L);

		public static IntegerAtom IntAtom254 = new IntegerAtom(254L);

		public static IntegerAtom IntAtom256 = new IntegerAtom(256L);

		public static IntegerAtom IntAtom257 = new IntegerAtom(257L);

		public static IntegerAtom IntAtom258 = new IntegerAtom(258L);

		public static IntegerAtom IntAtom259 = new IntegerAtom(259L);

		public static IntegerAtom IntAtom260 = new IntegerAtom(260L);

		public static IntegerAtom IntAtom261 = new IntegerAtom(261L);

		public static IntegerAtom IntAtom262 = new IntegerAtom(262L);

		/// <summary>
		/// 268 through 275 finish the 200 run, and 263 to 267 have no field.
		/// </summary>
		public static IntegerAtom IntAtom268 = new IntegerAtom(268L);

		public static IntegerAtom IntAtom269 = new IntegerAtom(269L);

		public static IntegerAtom IntAtom270 = new IntegerAtom(270L);

		public static IntegerAtom IntAtom271 = new IntegerAtom(271L);

		public static IntegerAtom IntAtom272 = new IntegerAtom(272L);

		public static IntegerAtom IntAtom273 = new IntegerAtom(273L);

		public static IntegerAtom IntAtom274 = new IntegerAtom(274L);

		public static IntegerAtom IntAtom275 = new IntegerAtom(275L);

		/// <summary>
		/// 233 and 234 close the space between 232 and 235, so every value from 223 through 237 has
		/// a field.
		/// </summary>
		public static IntegerAtom IntAtom233 = new IntegerAtom(233L);

		public static IntegerAtom IntAtom234 = new IntegerAtom(234L);

		/// <summary>
		/// 999 starts a run of 41 consecutive values, declared in numeric order through 1039.
		/// </summary>
		public static IntegerAtom IntAtom999 = new IntegerAtom(999L);

		public static IntegerAtom IntAtom1000 = new IntegerAtom(1000L);

		public static IntegerAtom IntAtom1001 = new IntegerAtom(1001L);

		public static IntegerAtom IntAtom1002 = new IntegerAtom(1002L);

		public static IntegerAtom IntAtom1003 = new IntegerAtom(1003L);

		public static IntegerAtom IntAtom1004 = new IntegerAtom(1004L);

		public static IntegerAtom IntAtom1005 = new IntegerAtom(1005L);

		public static IntegerAtom IntAtom1006 = new IntegerAtom(1006L);

		public static IntegerAtom IntAtom1007 = new IntegerAtom(1007L);

		public static IntegerAtom IntAtom1008 = new IntegerAtom(1008L);

		public static IntegerAtom IntAtom1009 = new IntegerAtom(1009L);

		public static IntegerAtom IntAtom1010 = new IntegerAtom(1010L);

		public static IntegerAtom IntAtom1011 = new IntegerAtom(1011L);

		public static IntegerAtom IntAtom1012 = new IntegerAtom(1012L);

		public static IntegerAtom IntAtom1013 = new IntegerAtom(1013L);

		public static IntegerAtom IntAtom1014 = new IntegerAtom(1014L);

		public static IntegerAtom IntAtom1015 = new IntegerAtom(1015L);

		public static IntegerAtom IntAtom1016 = new IntegerAtom(1016L);

		public static IntegerAtom IntAtom1017 = new IntegerAtom(1017L);

		public static IntegerAtom IntAtom1018 = new IntegerAtom(1018L);

		public static IntegerAtom IntAtom1019 = new IntegerAtom(1019L);

		public static IntegerAtom IntAtom1020 = new IntegerAtom(1020L);

		public static IntegerAtom IntAtom1021 = new IntegerAtom(1021L);

		public static IntegerAtom IntAtom1022 = new IntegerAtom(1022L);

		public static IntegerAtom IntAtom1023 = new IntegerAtom(1023L);

		public static IntegerAtom IntAtom1024 = new IntegerAtom(1024L);

		public static IntegerAtom IntAtom1025 = new IntegerAtom(1025L);

		public static IntegerAtom IntAtom1026 = new IntegerAtom(1026L);

		public static IntegerAtom IntAtom1027 = new IntegerAtom(1027L);

		public static IntegerAtom IntAtom1028 = new IntegerAtom(1028L);

		public static IntegerAtom IntAtom1029 = new IntegerAtom(1029L);

		public static IntegerAtom IntAtom1030 = new IntegerAtom(1030L);

		public static IntegerAtom IntAtom1031 = new IntegerAtom(1031L);

		public static IntegerAtom IntAtom1032 = new IntegerAtom(1032L);

		public static IntegerAtom IntAtom1033 = new IntegerAtom(1033L);

		public static IntegerAtom IntAtom1034 = new IntegerAtom(1034L);

		public static IntegerAtom IntAtom1035 = new IntegerAtom(1035L);

		public static IntegerAtom IntAtom1036 = new IntegerAtom(1036L);

		public static IntegerAtom IntAtom1037 = new IntegerAtom(1037L);

		public static IntegerAtom IntAtom1038 = new IntegerAtom(1038L);

		public static IntegerAtom IntAtom1039 = new IntegerAtom(1039L);

		/// <summary>
		/// A second StringAtom with its own five-letter literal, declared apart from the first.
		/// Code that needs this literal reads it through this field name.
		/// </summary>
		public static StringAtom EncodedStringAtom2 = new StringAtom("CSTLD");

		/// <summary>
		/// 328 and 329 are the last IntegerAtom fields. They stand apart from the 200 run, which
		/// ends at 275.
		/// </summary>
		public static IntegerAtom IntAtom328 = new IntegerAtom(328L);

		public static IntegerAtom IntAtom329 = new IntegerAtom(329L);

		/// <summary>
		/// CompoundSlot1 through CompoundSlot179 are declared one per line, and each starts null.
		/// Nothing in this class stores a Compound in them, so a read returns null until some code
		/// assigns the slot. A reader therefore needs that assignment to have run first, or a null
		/// check of its own.
		/// </summary>
		public static Compound CompoundSlot1 = null;

		/// <summary>
		/// These are plain static fields with no lock or volatile access. A write on one thread and
		/// a read on another have no ordering guarantee beyond what the calling code arranges.
		/// </summary>
		public static Compound CompoundSlot2 = null;

		public static Compound CompoundSlot3 = null;

		public static Compound CompoundSlot4 = null;

		public static Compound CompoundSlot5 = null;

		public static Compound CompoundSlot6 = null;

		public static Compound CompoundSlot7 = null;

		public static Compound CompoundSlot8 = null;

		public static Compound CompoundSlot9 = null;

		public static Compound CompoundSlot10 = null;

		public static Compound CompoundSlot11 = null;

		public static Compound CompoundSlot12 = null;

		public static Compound CompoundSlot13 = null;

		public static Compound CompoundSlot14 = null;

		public static Compound CompoundSlot15 = null;

		public static Compound CompoundSlot16 = null;

		public static Compound CompoundSlot17 = null;

		public static Compound CompoundSlot18 = null;

		public static Compound CompoundSlot19 = null;

		public static Compound CompoundSlot20 = null;

		public static Compound CompoundSlot21 = null;

		public static Compound CompoundSlot22 = null;

		public static Compound CompoundSlot23 = null;

		public static Compound CompoundSlot24 = null;

		public static Compound CompoundSlot25 = null;

		public static Compound CompoundSlot26 = null;

		public static Compound CompoundSlot27 = null;

		public static Compound CompoundSlot28 = null;

		public static Compound CompoundSlot29 = null;

		public static Compound CompoundSlot30 = null;

		public static Compound CompoundSlot31 = null;

		public static Compound CompoundSlot32 = null;

		public static Compound CompoundSlot33 = null;

		public static Compound CompoundSlot34 = null;

		public static Compound CompoundSlot35 = null;

		public static Compound CompoundSlot36 = null;

		public static Compound CompoundSlot37 = null;

		public static Compound CompoundSlot38 = null;

		public static Compound CompoundSlot39 = null;

		public static Compound CompoundSlot40 = null;

		public static Compound CompoundSlot41 = null;

		public static Compound CompoundSlot42 = null;

		public static Compound CompoundSlot43 = null;

		public static Compound CompoundSlot44 = null;

		public static Compound CompoundSlot45 = null;

		public static Compound CompoundSlot46 = null;

		public static Compound CompoundSlot47 = null;

		public static Compound CompoundSlot48 = null;

		public static Compound CompoundSlot49 = null;

		public static Compound CompoundSlot50 = null;

		public static Compound CompoundSlot51 = null;

		public static Compound CompoundSlot52 = null;

		public static Compound CompoundSlot53 = null;

		public static Compound CompoundSlot54 = null;

		public static Compound CompoundSlot55 = null;

		public static Compound CompoundSlot56 = null;

		public static Compound CompoundSlot57 = null;

		public static Compound CompoundSlot58 = null;

		public static Compound CompoundSlot59 = null;

		public static Compound CompoundSlot60 = null;

		public static Compound CompoundSlot61 = null;

		public static Compound CompoundSlot62 = null;

		public static Compound CompoundSlot63 = null;

		public static Compound CompoundSlot64 = null;

		public static Compound CompoundSlot65 = null;

		public static Compound CompoundSlot66 = null;

		public static Compound CompoundSlot67 = null;

		public static Compound CompoundSlot68 = null;

		public static Compound CompoundSlot69 = null;

		public static Compound CompoundSlot70 = null;

		public static Compound CompoundSlot71 = null;

		public static Compound CompoundSlot72 = null;

		public static Compound CompoundSlot73 = null;

		public static Compound CompoundSlot74 = null;

		public static Compound CompoundSlot75 = null;

		public static Compound CompoundSlot76 = null;

		public static Compound CompoundSlot77 = null;

		public static Compound CompoundSlot78 = null;

		public static Compound CompoundSlot79 = null;

		public static Compound CompoundSlot80 = null;

		public static Compound CompoundSlot81 = null;

		public static Compound CompoundSlot82 = null;

		public static Compound CompoundSlot83 = null;

		public static Compound CompoundSlot84 = null;

		public static Compound CompoundSlot85 = null;

		public static Compound CompoundSlot86 = null;

		public static Compound CompoundSlot87 = null;

		public static Compound CompoundSlot88 = null;

		public static Compound CompoundSlot89 = null;

		public static Compound CompoundSlot90 = null;

		public static Compound CompoundSlot91 = null;

		public static Compound CompoundSlot92 = null;

		public static Compound CompoundSlot93 = null;

		public static Compound CompoundSlot94 = null;

		public static Compound CompoundSlot95 = null;

		public static Compound CompoundSlot96 = null;

		public static Compound CompoundSlot97 = null;

		public static Compound CompoundSlot98 = null;

		public static Compound CompoundSlot99 = null;

		/// <summary>
		/// Each slot is typed as Compound, so any value assigned must be a Compound or a type
		/// derived from it.
		/// </summary>
		public static Compound CompoundSlot100 = null;

		public static Compound CompoundSlot101 = null;

		public static Compound CompoundSlot102 = null;

		public static Compound CompoundSlot103 = null;

		public static Compound CompoundSlot104 = null;

		public static Compound CompoundSlot105 = null;

		public static Compound CompoundSlot106 = null;

		public static Compound CompoundSlot107 = null;

		public static Compound CompoundSlot108 = null;

		public static Compound CompoundSlot109 = null;

		public static Compound CompoundSlot110 = null;

		public static Compound CompoundSlot111 = null;

		public static Compound CompoundSlot112 = null;

		public static Compound CompoundSlot113 = null;

		public static Compound CompoundSlot114 = null;

		public static Compound CompoundSlot115 = null;

		public static Compound CompoundSlot116 = null;

		public static Compound CompoundSlot117 = null;

		public static Compound CompoundSlot118 = null;

		public static Compound CompoundSlot119 = null;

		public static Compound CompoundSlot120 = null;

		public static Compound CompoundSlot121 = null;

		public static Compound CompoundSlot122 = null;

		public static Compound CompoundSlot123 = null;

		public static Compound CompoundSlot124 = null;

		public static Compound CompoundSlot125 = null;

		public static Compound CompoundSlot126 = null;

		public static Compound CompoundSlot127 = null;

		public static Compound CompoundSlot128 = null;

		public static Compound CompoundSlot129 = null;

		public static Compound CompoundSlot130 = null;

		public static Compound CompoundSlot131 = null;

		public static Compound CompoundSlot132 = null;

		public static Compound CompoundSlot133 = null;

		public static Compound CompoundSlot134 = null;

		public static Compound CompoundSlot135 = null;

		public static Compound CompoundSlot136 = null;

		public static Compound CompoundSlot137 = null;

		public static Compound CompoundSlot138 = null;

		public static Compound CompoundSlot139 = null;

		public static Compound CompoundSlot140 = null;

		public static Compound CompoundSlot141 = null;

		public static Compound CompoundSlot142 = null;

		public static Compound CompoundSlot143 = null;

		public static Compound CompoundSlot144 = null;

		public static Compound CompoundSlot145 = null;

		public static Compound CompoundSlot146 = null;

		public static Compound CompoundSlot147 = null;

		public static Compound CompoundSlot148 = null;

		public static Compound CompoundSlot149 = null;

		public static Compound CompoundSlot150 = null;

		public static Compound CompoundSlot151 = null;

		public static Compound CompoundSlot152 = null;

		public static Compound CompoundSlot153 = null;

		public static Compound CompoundSlot154 = null;

		public static Compound CompoundSlot155 = null;

		public static Compound CompoundSlot156 = null;

		public static Compound CompoundSlot157 = null;

		public static Compound CompoundSlot158 = null;

		public static Compound CompoundSlot159 = null;

		public static Compound CompoundSlot160 = null;

		public static Compound CompoundSlot161 = null;

		public static Compound CompoundSlot162 = null;

		public static Compound CompoundSlot163 = null;

		public static Compound CompoundSlot164 = null;

		public static Compound CompoundSlot165 = null;

		public static Compound CompoundSlot166 = null;

		public static Compound CompoundSlot167 = null;

		public static Compound CompoundSlot168 = null;

		public static Compound CompoundSlot169 = null;

		public static Compound CompoundSlot170 = null;

		public static Compound CompoundSlot171 = null;

		public static Compound CompoundSlot172 = null;

		public static Compound CompoundSlot173 = null;

		public static Compound CompoundSlot174 = null;

		public static Compound CompoundSlot175 = null;

		public static Compound CompoundSlot176 = null;

		public static Compound CompoundSlot177 = null;

		public static Compound CompoundSlot178 = null;

		/// <summary>
		/// CompoundSlot179 is the last slot. Slot numbers run from 1 to 179 with none skipped, so
		/// code that picks a slot by number has exactly this range.
		/// </summary>
		public static Compound CompoundSlot179 = null;
	}
}
