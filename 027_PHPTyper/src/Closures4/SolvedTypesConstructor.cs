/*
 * Defines the solved-types object type, along with shared constants and symbol atoms.
 * DefineSolvedTypes binds a new SolvedTypesConstructor under a given name, and constructing one
 * also binds soltypes to it in the same environment. match accepts only an empty argument list.
 * execbody fills an environment with a fresh hash table and four InferenceClosure operations.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.primitive;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures4 {
	[System.Serializable]
	public class SolvedTypesConstructor : TypeConstructor {
		/// <summary>
		/// The caller forces the returned definition result. Building the instance here also binds
		/// soltypes as a side effect.
		/// </summary>
		public static Flowable DefineSolvedTypes(SymbolAtom functor,Environment env,Globals globals) {
			return env.defineVariable((SymbolAtom)functor,(Flowable)new SolvedTypesConstructor(env,globals));
		}
		/// <summary>
		/// Binds solved-types-table to whatever makehash returns for an empty argument list. It
		/// then binds reset, record-type, recall-type and tostring to InferenceClosure ids 0 to 3,
		/// each capturing env, the environment that holds that table.
		/// </summary>
		public override void execbody(Environment env,Globals globals) {env.defineVariable(Symbols.SolvedTypesTableSymbol,env.lookupVariable(Symbols.MakeHashSymbol).apply(Compound.nil,(Flowable)null,globals));env.defineVariable(Symbols.ResetSymbol,(Flowable)new InferenceClosure(0,env,globals));env.defineVariable(Symbols.RecordTypeSymbol,(Flowable)new InferenceClosure(1,env,globals));env.defineVariable(Symbols.RecallTypeSymbol,(Flowable)new InferenceClosure(2,env,globals));env.defineVariable(Symbols.ToStringSymbol,(Flowable)new InferenceClosure(3,env,globals));}
		/// <summary>
		/// Only the empty argument list matches, giving an empty frame. Any argument gives the
		/// empty stream, meaning no match.
		/// </summary>
		public override Flowable match(Compound exp,Environment env,Globals globals) {
			Frame cframe = PairFrame.nil;
			if (exp==Compound.nil)return cframe;
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Gives the base solved-types as its name, records soltypes as the type, and binds
		/// soltypes to this instance in e.
		/// </summary>
		public SolvedTypesConstructor(Environment e,Globals g) : base((SymbolAtom)Symbols.SolvedTypesSymbol) {env=e;globals=g;type=Symbols.SoltypesSymbol;e.defineVariable((SymbolAtom)Symbols.SoltypesSymbol,(Flowable)this);}
	}
	[System.Serializable]
	public class Constants {
		/// <summary>
		/// Created once, in the static constructor below.
		/// </summary>
		public static IntegerAtom ZeroAtom;public static IntegerAtom OneAtom;public static StringAtom FormatStringAtom;
		/// <summary>
		/// FormatStringAtom has four ~a slots and one ~% line break, so formatting with it takes
		/// four values.
		/// </summary>
		static Constants() {ZeroAtom = new IntegerAtom(0L);OneAtom = new IntegerAtom(1L);FormatStringAtom = new StringAtom("~a ~% [~a] ( ~a : ~a )");}
		}
	/// <summary>
	/// Each field holds the atom SymbolTable returns for its name string, fetched when the class is
	/// initialized. Changing a string changes which binding the code reads or writes.
	/// </summary>
	[System.Serializable]
	public class Symbols {
		public static SymbolAtom RemoveValSymbol = SymbolTable.getSymbol("remove-val");
		public static SymbolAtom FailSymbol = SymbolTable.getSymbol("fail");
		public static SymbolAtom SolvedTypesSymbol = SymbolTable.getSymbol("solved-types");
		public static SymbolAtom SoltypesSymbol = SymbolTable.getSymbol("soltypes");
		public static SymbolAtom MaphashSymbol = SymbolTable.getSymbol("maphash");
		public static SymbolAtom ResetSymbol = SymbolTable.getSymbol("reset");
		public static SymbolAtom RecallTypeSymbol = SymbolTable.getSymbol("recall-type");
		public static SymbolAtom SegmentSortSymbol = SymbolTable.getSymbol("segment-sort");
		public static SymbolAtom SegmentRestSymbol = SymbolTable.getSymbol("segment-rest");
		public static SymbolAtom SegmentSymbol = SymbolTable.getSymbol("segment");
		public static SymbolAtom RecordTypeSymbol = SymbolTable.getSymbol("record-type");
		public static SymbolAtom KeySymbol = SymbolTable.getSymbol("key");
		public static SymbolAtom SymbolA = SymbolTable.getSymbol("a");
		public static SymbolAtom EmptySegmentPredicateSymbol = SymbolTable.getSymbol("empty-segment?");
		public static SymbolAtom SymbolB = SymbolTable.getSymbol("b");
		public static SymbolAtom NewlineSymbol = SymbolTable.getSymbol("*newline*");
		public static SymbolAtom BreakSymbol = SymbolTable.getSymbol("break");
		public static SymbolAtom EndSymbol = SymbolTable.getSymbol("end");
		public static SymbolAtom SymbolX = SymbolTable.getSymbol("x");
		public static SymbolAtom ToStringSymbol = SymbolTable.getSymbol("tostring");
		public static SymbolAtom SolvedTypesStarSymbol = SymbolTable.getSymbol("*solved-types*");
		public static SymbolAtom SymbolS = SymbolTable.getSymbol("s");
		public static SymbolAtom SymbolK = SymbolTable.getSymbol("k");
		public static SymbolAtom SymbolY = SymbolTable.getSymbol("y");
		public static SymbolAtom ListStarSymbol = SymbolTable.getSymbol("list*");
		public static SymbolAtom ValSymbol = SymbolTable.getSymbol("val");
		public static SymbolAtom MakeHashSymbol = SymbolTable.getSymbol("makehash");
		public static SymbolAtom PutHashSymbol = SymbolTable.getSymbol("puthash");
		public static SymbolAtom GetHashSymbol = SymbolTable.getSymbol("gethash");
		public static SymbolAtom SolvedTypesTableSymbol = SymbolTable.getSymbol("solved-types-table");
		public static SymbolAtom AppendSegmentSymbol = SymbolTable.getSymbol("append-segment");
		public static SymbolAtom SegmentFirstSymbol = SymbolTable.getSymbol("segment-first");
		public static SymbolAtom PairsSymbol = SymbolTable.getSymbol("pairs");
		public static SymbolAtom SsSymbol = SymbolTable.getSymbol("ss");
		public static SymbolAtom CallXOperatorSymbol = SymbolTable.getSymbol("callxoperator");
		public static SymbolAtom StringCiLessEqualSymbol = SymbolTable.getSymbol("string-ci<=?");
		public static SymbolAtom FormatSymbol = SymbolTable.getSymbol("format");
		public static SymbolAtom PlusSymbol = SymbolTable.getSymbol("+");
		public Symbols() {}}
	}
