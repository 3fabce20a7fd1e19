/*
 * Sets up a statement-expression type constructor and the symbol and constant tables it uses.
 * Symbols holds the atoms that the constructor and ProcedureClosure look up and bind.
 * TypeDefinitionConstructor registers itself in an environment and matches an expression by
 * splitting off its first element as OtherExp and keeping the rest as the BlockOpt segment. When
 * executed, it fills the environment with type state and closures: ProcedureClosure instances,
 * told apart by numeric id, that capture the environment execbody runs in, so Type and TSelf are
 * state they share. execbody must define those variables before it calls Myself, which writes
 * TSelf.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.precompounds;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.primitives;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__ofx_dbmmt_mtq
{
	[Serializable()]
	public partial class Symbols
	{
		/// <summary>
		/// Each field is made once, at class initialization, from SymbolTable.getSymbol;
		/// ProcedureClosure.apply compares its exp argument to CallXOperator by reference, so that
		/// case is taken only when this same atom is passed.
		/// </summary>
		public static SymbolAtom T=SymbolTable.getSymbol("t");
		public static SymbolAtom PlusModifier=SymbolTable.getSymbol(":+");
		public static SymbolAtom CallXOperator=SymbolTable.getSymbol("callxoperator");
		public static SymbolAtom EqualP=SymbolTable.getSymbol("equal?");
		public static SymbolAtom Self=SymbolTable.getSymbol("self");
		public static SymbolAtom SetContextClassification=SymbolTable.getSymbol("set-context-classification");
		public static SymbolAtom Deref=SymbolTable.getSymbol("deref");
		public static SymbolAtom ConstructorName=SymbolTable.getSymbol("constructor-name");
		public static SymbolAtom StringAppend=SymbolTable.getSymbol("string-append");
		public static SymbolAtom Variant=SymbolTable.getSymbol("*variant*");
		public static SymbolAtom LongArrowModifier=SymbolTable.getSymbol(":-->");
		public static SymbolAtom SegmentLength=SymbolTable.getSymbol("segment-length");
		public static SymbolAtom Joint=SymbolTable.getSymbol("joint");
		public static SymbolAtom StarModifier=SymbolTable.getSymbol(":*");
		public static SymbolAtom Temp=SymbolTable.getSymbol("temp");
		public static SymbolAtom ArgsType=SymbolTable.getSymbol("argstype");
		public static SymbolAtom GetArgsTypes=SymbolTable.getSymbol("getargstypes");
		public static SymbolAtom FillArgs=SymbolTable.getSymbol("fill-args");
		public static SymbolAtom ExpLastArray=SymbolTable.getSymbol("explastarray");
		public static SymbolAtom CallType=SymbolTable.getSymbol("calltype");
		public static SymbolAtom CallJoint=SymbolTable.getSymbol("calljoint");
		public static SymbolAtom IdNode=SymbolTable.getSymbol("$id");
		public static SymbolAtom MtMap=SymbolTable.getSymbol("mt+map");
		public static SymbolAtom DotNode=SymbolTable.getSymbol("$dot");
		public static SymbolAtom Params=SymbolTable.getSymbol("params");
		public static SymbolAtom CallNode=SymbolTable.getSymbol("$call");
		public static SymbolAtom ToType=SymbolTable.getSymbol("totype");
		public static SymbolAtom A=SymbolTable.getSymbol("a");
		public static SymbolAtom Call=SymbolTable.getSymbol("call");
		public static SymbolAtom Sco=SymbolTable.getSymbol("sco");
		public static SymbolAtom RefType=SymbolTable.getSymbol("&type");
		public static SymbolAtom ResType=SymbolTable.getSymbol("restype");
		public static SymbolAtom InstanceModifier=SymbolTable.getSymbol(":instance");
		public static SymbolAtom Proc=SymbolTable.getSymbol("proc");
		public static SymbolAtom MtLastMapStatus=SymbolTable.getSymbol("mt+last-map-status");
		public static SymbolAtom NotMap=SymbolTable.getSymbol("not-map");
		public static SymbolAtom FunType=SymbolTable.getSymbol("funtype");
		public static SymbolAtom TypeName=SymbolTable.getSymbol("type-name");
		public static SymbolAtom NullP=SymbolTable.getSymbol("null?");
		public static SymbolAtom Args=SymbolTable.getSymbol("args");
		public static SymbolAtom GivenArgs=SymbolTable.getSymbol("givenargs");
		public static SymbolAtom Scope=SymbolTable.getSymbol("scope");
		public static SymbolAtom PercentNew=SymbolTable.getSymbol("%new");
		public static SymbolAtom S=SymbolTable.getSymbol("s");
		public static SymbolAtom SetArgs=SymbolTable.getSymbol("setargs");
		public static SymbolAtom BangModifier=SymbolTable.getSymbol(":!");
		public static SymbolAtom Trans=SymbolTable.getSymbol("trans");
		public static SymbolAtom GetExpType=SymbolTable.getSymbol("get-exp-type");
		public static SymbolAtom BaseType=SymbolTable.getSymbol("base-type");
		public static SymbolAtom Name=SymbolTable.getSymbol("name");
		public static SymbolAtom X=SymbolTable.getSymbol("x");
		public static SymbolAtom GreaterThan=SymbolTable.getSymbol(">");
		public static SymbolAtom Arrow=SymbolTable.getSymbol("->");
		public static SymbolAtom NewNode=SymbolTable.getSymbol("$new");
		public static SymbolAtom MethodRef=SymbolTable.getSymbol("method-ref");
		public static SymbolAtom BlockOpt=SymbolTable.getSymbol("block-opt");
		public static SymbolAtom R=SymbolTable.getSymbol("r");
		public static SymbolAtom TClass=SymbolTable.getSymbol("tclass");
		public static SymbolAtom TSelf=SymbolTable.getSymbol("tself");
		public static SymbolAtom Myself=SymbolTable.getSymbol("myself");
		public static SymbolAtom Me=SymbolTable.getSymbol("me");
		public static SymbolAtom MyType=SymbolTable.getSymbol("mytype");
		public static SymbolAtom Clone=SymbolTable.getSymbol("clone");
		public static SymbolAtom BackArrowStar=SymbolTable.getSymbol("<-*");
		public static SymbolAtom MethodName=SymbolTable.getSymbol("method-name");
		public static SymbolAtom Result=SymbolTable.getSymbol("result");
		public static SymbolAtom ToTypeGlobal=SymbolTable.getSymbol("*totype*");
		public static SymbolAtom Type=SymbolTable.getSymbol("type");
		public static SymbolAtom Tl=SymbolTable.getSymbol("tl");
		public static SymbolAtom OtherExp=SymbolTable.getSymbol("other-exp");
		public static SymbolAtom CalcType=SymbolTable.getSymbol("calc-type");
		public static SymbolAtom ToStringName=SymbolTable.getSymbol("tostring");
		public static SymbolAtom ClassKey=SymbolTable.getSymbol("classkey");
		public static SymbolAtom VjStatementExpression=SymbolTable.getSymbol("vj-statement-expression");
	}
	
	[Serializable()]
	public class TypeDefinitionConstructor : TypeConstructor
	{
		/// <summary>
		/// The base is keyed on NewNode while type is VjStatementExpression; the defineVariable
		/// call means that creating an instance changes e as a side effect.
		/// </summary>
		public TypeDefinitionConstructor(Environment e, Globals g) : base(Symbols.NewNode)
		{
			this.env=e; this.globals=g;
			this.type=Symbols.VjStatementExpression;
			e.defineVariable(Symbols.VjStatementExpression,this);
		}
		/// <summary>
		/// Because the constructor also binds itself under VjStatementExpression, the instance made
		/// here ends up bound under both that name and functor; the result is whatever
		/// defineVariable returns for functor.
		/// </summary>
		public static Flowable Define(SymbolAtom functor,Environment env,Globals globals)
		{	return env.defineVariable(functor,new TypeDefinitionConstructor(env,globals)); }
		public override void execbody(Environment env,Globals globals)
		{
			// Type and the self members must be bound before the Myself call below, so each
			// defining step is forced with forceAllSolutions before the next runs.
			this.DefineTypeMembers(env,globals).forceAllSolutions();
			this.DefineSelfMembers(env,globals).forceAllSolutions();
			// Calls closure 1 with the one-element list (value of Self), which binds Me and sets
			// TSelf to it, so TSelf starts out as Self rather than nil; exp is null here, so an
			// argument mismatch would throw OutOfTheLanguageException.
			env.lookupVariable(Symbols.Myself)
					.apply(env.lookupVariable(Symbols.Self)
						.crossCons(Compound.nil),null,globals)
					.forceAllSolutions();
			// ToType is closure 3, which takes one Scope argument; CalcType is the closure that
			// closure 0 calls to fill Type.
			env.defineVariable(Symbols.ToType,new ProcedureClosure(
						3,env,globals));
			env.defineVariable(Symbols.CalcType,new SequenceClosure(
						0,env,globals));
			env.defineVariable(Symbols.Trans,new SequenceClosure(
						1,env,globals));
		}
		/// <summary>
		/// TSelf and MyType start as nil; closure 1 (Myself) overwrites TSelf and closure 2 (Clone)
		/// returns it without arguments, and only the Clone binding's result is returned for the
		/// caller to force.
		/// </summary>
		public Flowable DefineSelfMembers(Environment env,Globals globals)
		{
			((Sexp)env.defineVariable(Symbols.TSelf,Compound.nil)).forceAllSolutions();
			((Sexp)env.defineVariable(Symbols.Myself,new ProcedureClosure(
						1,env,globals))).forceAllSolutions();
			((Sexp)env.defineVariable(Symbols.MyType,Compound.nil)).forceAllSolutions();
			return env.defineVariable(Symbols.Clone,new ProcedureClosure(
						2,env,globals));
		}
		/// <summary>
		/// Type starts as nil; GetExpType (closure 0) tests it with null? and, through ifmethod
		/// labels 1172 and 1171, either stores CalcType's result in it or reads it back.
		/// </summary>
		public Flowable DefineTypeMembers(Environment env,Globals globals)
		{
			((Sexp)env.defineVariable(Symbols.Type,Compound.nil)).forceAllSolutions();
			return env.defineVariable(Symbols.GetExpType,new ProcedureClosure(
				0,env,globals));
		}
		/// <summary>
		/// Matches only a non-empty expression: for (a b c), OtherExp is a and BlockOpt covers (b
		/// c); for (a), BlockOpt is an empty segment; an empty list gives the empty stream, meaning
		/// no match.
		/// </summary>
		public override Flowable match(Compound exp,Environment env,Globals globals)
		{
			Frame result=PairFrame.nil;
			if(exp!=Compound.nil){
				result=result.addBinding(new Binding(Symbols.OtherExp,exp.car));
				exp=exp.cdr; }
			else return KStream.theEmptyStream;
			return this.MatchBlockOpt(exp,exp,result,env,globals);
		}
		/// <summary>
		/// The segment runs from exp to the end of the list, with Compound.nil as its end marker,
		/// and the extended frame itself is returned as the match result.
		/// </summary>
		public Flowable MatchBlockOpt(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		{	return cframe=cframe.addBinding(new Binding(Symbols.BlockOpt,new SegmentAtom(exp,Compound.nil))); }
	}
	
	[Serializable()]
	public partial class Constants
	{
		/// <summary>
		/// Both fields are assigned in the static constructor, so they hold their values from the
		/// first use of Constants onward.
		/// </summary>
		public static IntegerAtom Zero;
		public static StringAtom NewPrefix;
		static Constants()
		{
			Zero=new IntegerAtom(0);
			NewPrefix=new StringAtom("New ");
		}
	}
}
