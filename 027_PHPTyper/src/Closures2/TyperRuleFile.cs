/*
 * Registers a set of rules into a Kablok evaluator environment, using shared symbol and string
 * atoms defined alongside. TyperSymbols and TyperConstants hold static atoms created when each
 * class is first used; every symbol is obtained from SymbolTable by its quoted printed name.
 * TyperRuleFile.initialize is the one entry point. It runs the segment declaration, then the
 * top-level declaration, then a fixed series of definitions. Each step is forced to completion
 * before the next begins, and all steps share the same env and globals.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.values;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace PHPTyper.Closures2
{
	[System.Serializable()]
	public partial class TyperSymbols
	{
		/// <summary>
		/// Each field holds the symbol SymbolTable returns for the quoted name, and the C# field
		/// name is only a label. Search rule sources by the quoted string: for example, the symbol
		/// printed as eq? is reached in C# through EqPredicate.
		/// </summary>
		public static SymbolAtom EqPredicate = SymbolTable.getSymbol("eq?");
		public static SymbolAtom EmptySegmentPredicate = SymbolTable.getSymbol("empty-segment?");
		public static SymbolAtom B = SymbolTable.getSymbol("b");
		public static SymbolAtom SetRight = SymbolTable.getSymbol("setright");
		public static SymbolAtom NewRight = SymbolTable.getSymbol("newright");
		public static SymbolAtom SamePredicate = SymbolTable.getSymbol("same?");
		public static SymbolAtom GetByHash = SymbolTable.getSymbol("get-by-hash");
		public static SymbolAtom VjEwiComment = SymbolTable.getSymbol("vj-ewi-comment");
		public static SymbolAtom VjBlock = SymbolTable.getSymbol("vj-block");
		public static SymbolAtom TyperProjectScope = SymbolTable.getSymbol("*typer-project-scope*");
		public static SymbolAtom Val = SymbolTable.getSymbol("val");
		public static SymbolAtom TrLang = SymbolTable.getSymbol("trlang");
		public static SymbolAtom TyperProjectName = SymbolTable.getSymbol("*typer-project-name*");
		public static SymbolAtom V = SymbolTable.getSymbol("v");
		public static SymbolAtom Size = SymbolTable.getSymbol("size");
		public static SymbolAtom BoundPredicate = SymbolTable.getSymbol("bound?");
		public static SymbolAtom AddBinding = SymbolTable.getSymbol("add-binding!");
		public static SymbolAtom Binding = SymbolTable.getSymbol("binding");
		public static SymbolAtom TypePrefix = SymbolTable.getSymbol("type-prefix");
		public static SymbolAtom IdPrefix = SymbolTable.getSymbol("id-prefix");
		public static SymbolAtom TClass = SymbolTable.getSymbol("tclass");
		public static SymbolAtom Local = SymbolTable.getSymbol("local");
		public static SymbolAtom BoundTo = SymbolTable.getSymbol("bound-to");
		public static SymbolAtom X = SymbolTable.getSymbol("x");
		public static SymbolAtom FreePredicate = SymbolTable.getSymbol("free?");
		public static SymbolAtom NumberPredicate = SymbolTable.getSymbol("number?");
		public static SymbolAtom SegmentFirst = SymbolTable.getSymbol("segment-first");
		public static SymbolAtom SegmentRest = SymbolTable.getSymbol("segment-rest");
		public static SymbolAtom R = SymbolTable.getSymbol("r");
		public static SymbolAtom ZeroPredicate = SymbolTable.getSymbol("zero?");
		public static SymbolAtom FuncPrefix = SymbolTable.getSymbol("func-prefix");
		/// <summary>
		/// The C# name does not match the printed symbol: Assign is the symbol &lt;-, and
		/// initialize passes it to three separate definitions. AssignMany, printed as &lt;-*, goes
		/// to a different one.
		/// </summary>
		public static SymbolAtom Assign = SymbolTable.getSymbol("<-");
		public static SymbolAtom MapSegment = SymbolTable.getSymbol("map-segment");
		public static SymbolAtom VjStatement = SymbolTable.getSymbol("vj-statement");
		/// <summary>
		/// Printed as &amp;type; initialize hands this symbol to SegmentRule.Install.
		/// </summary>
		public static SymbolAtom TypeKeyword = SymbolTable.getSymbol("&type");
		public static SymbolAtom VjCommentStatement = SymbolTable.getSymbol("vj-comment-statement");
		public static SymbolAtom VjControlStatement = SymbolTable.getSymbol("vj-control-statement");
		public static SymbolAtom VjClassDecl = SymbolTable.getSymbol("vj-class-decl");
		public static SymbolAtom VjBodyDecl = SymbolTable.getSymbol("vj-body-decl");
		public static SymbolAtom MyHashTable = SymbolTable.getSymbol("my-hash-table");
		public static SymbolAtom CallXOperator = SymbolTable.getSymbol("callxoperator");
		public static SymbolAtom TString = SymbolTable.getSymbol("tstring");
		public static SymbolAtom Initial = SymbolTable.getSymbol("initial");
		public static SymbolAtom VjType = SymbolTable.getSymbol("vj-type");
		public static SymbolAtom VjSwitchLabel = SymbolTable.getSymbol("vj-switch-label");
		public static SymbolAtom TLiteral = SymbolTable.getSymbol("tliteral");
		public static SymbolAtom TLang = SymbolTable.getSymbol("tlang");
		public static SymbolAtom TConstraint = SymbolTable.getSymbol("tconstraint");
		public static SymbolAtom Self = SymbolTable.getSymbol("self");
		public static SymbolAtom Left = SymbolTable.getSymbol("left");
		public static SymbolAtom Right = SymbolTable.getSymbol("right");
		public static SymbolAtom SetLeft = SymbolTable.getSymbol("setleft");
		public static SymbolAtom NewLeft = SymbolTable.getSymbol("newleft");
		/// <summary>
		/// Distinct from Assign only by the trailing asterisk, so mixing the two fields up passes a
		/// different symbol to the definitions in initialize.
		/// </summary>
		public static SymbolAtom AssignMany = SymbolTable.getSymbol("<-*");
		public static SymbolAtom TId = SymbolTable.getSymbol("tid");
		public static SymbolAtom Clone = SymbolTable.getSymbol("clone");
		public static SymbolAtom Frame = SymbolTable.getSymbol("frame");
		public static SymbolAtom StringPredicate = SymbolTable.getSymbol("string?");
		/// <summary>
		/// Printed as -&gt;seg. Names that begin or end with punctuation, such as this one, &lt;-
		/// and *nl*, are obtained through the same getSymbol call as plain words.
		/// </summary>
		public static SymbolAtom ToSeg = SymbolTable.getSymbol("->seg");
		public static SymbolAtom InstanceKeyword = SymbolTable.getSymbol(":instance");
		public static SymbolAtom Clear = SymbolTable.getSymbol("clear");
		public static SymbolAtom Rehash = SymbolTable.getSymbol("rehash");
		public static SymbolAtom Newline = SymbolTable.getSymbol("*nl*");
		public static SymbolAtom StringEqualPredicate = SymbolTable.getSymbol("string=?");
		public static SymbolAtom NewLocals = SymbolTable.getSymbol("new-locals");
		public static SymbolAtom S = SymbolTable.getSymbol("s");
		public static SymbolAtom StringAppend = SymbolTable.getSymbol("string-append");
		/// <summary>
		/// add-binding!! differs from the add-binding! held in AddBinding only by the doubled
		/// exclamation mark, so these are two distinct symbols.
		/// </summary>
		public static SymbolAtom AddBindingForced = SymbolTable.getSymbol("add-binding!!");
		public static SymbolAtom TrimR = SymbolTable.getSymbol("trimr");
		public static SymbolAtom AddBindings = SymbolTable.getSymbol("add-bindings!");
		public static SymbolAtom Break = SymbolTable.getSymbol("break");
		public static SymbolAtom End = SymbolTable.getSymbol("end");
		public static SymbolAtom HasBindingPredicate = SymbolTable.getSymbol("has-binding?");
		public static SymbolAtom Elems = SymbolTable.getSymbol("elems");
		/// <summary>
		/// Printed as &amp;function; initialize hands this symbol to TypeCheckRule.Install.
		/// </summary>
		public static SymbolAtom FunctionKeyword = SymbolTable.getSymbol("&function");
		public static SymbolAtom MyType = SymbolTable.getSymbol("mytype");
		public static SymbolAtom ValForTable = SymbolTable.getSymbol("valfortable");
		public static SymbolAtom DefaultPropExt = SymbolTable.getSymbol("default-prop-ext");
		public static SymbolAtom Variant = SymbolTable.getSymbol("*variant*");
		public static SymbolAtom Params = SymbolTable.getSymbol("params");
		public static SymbolAtom TyperDeclaredWithNewPredicate = SymbolTable.getSymbol("typer-declared-with-new?");
		public static SymbolAtom Flat = SymbolTable.getSymbol("flat");
		public static SymbolAtom InSegmentPredicate = SymbolTable.getSymbol("in-segment?");
		public static SymbolAtom Y = SymbolTable.getSymbol("y");
		public static SymbolAtom PackSegment = SymbolTable.getSymbol("pack-segment");
		public static SymbolAtom GetHash = SymbolTable.getSymbol("gethash");
		public static SymbolAtom VjParamDecl = SymbolTable.getSymbol("vj-param-decl");
		public static SymbolAtom HashtableToSegment = SymbolTable.getSymbol("hashtable->segment");
		public static SymbolAtom SetLocals = SymbolTable.getSymbol("setlocals");
		public static SymbolAtom HashTableCount = SymbolTable.getSymbol("hash-table-count");
		public static SymbolAtom ClrHash = SymbolTable.getSymbol("clrhash");
		public static SymbolAtom Fail = SymbolTable.getSymbol("fail");
		/// <summary>
		/// The field is named ToStringSymbol, but the printed symbol is just tostring.
		/// </summary>
		public static SymbolAtom ToStringSymbol = SymbolTable.getSymbol("tostring");
		public static SymbolAtom UpdateBinding = SymbolTable.getSymbol("update-binding!");
		public static SymbolAtom PutHash = SymbolTable.getSymbol("puthash");
		public static SymbolAtom Binds = SymbolTable.getSymbol("binds");
		public static SymbolAtom Cache = SymbolTable.getSymbol("cache");
		public static SymbolAtom Myself = SymbolTable.getSymbol("myself");
		public static SymbolAtom Me = SymbolTable.getSymbol("me");
		public static SymbolAtom Car = SymbolTable.getSymbol("car");
		public static SymbolAtom Cdr = SymbolTable.getSymbol("cdr");
		public static SymbolAtom HashTable = SymbolTable.getSymbol("hash-table");
		public static SymbolAtom VjExpression = SymbolTable.getSymbol("vj-expression");
		public static SymbolAtom NullPredicate = SymbolTable.getSymbol("null?");
		public static SymbolAtom Locals = SymbolTable.getSymbol("locals");
		public static SymbolAtom EqualPredicate = SymbolTable.getSymbol("equal?");
		public static SymbolAtom ListStar = SymbolTable.getSymbol("list*");
		public static SymbolAtom VjErrorStatement = SymbolTable.getSymbol("vj-error-statement");
		public static SymbolAtom Resize = SymbolTable.getSymbol("resize");
		public static SymbolAtom Segment = SymbolTable.getSymbol("segment");
		public static SymbolAtom EmptySubPredicate = SymbolTable.getSymbol("empty-sub?");
		public static SymbolAtom Pack = SymbolTable.getSymbol("pack");
		public static SymbolAtom BooleanPredicate = SymbolTable.getSymbol("boolean?");
		/// <summary>
		/// Printed as &amp;id; initialize hands this symbol to
		/// StructTypeConstructor.DefineTypeVariable.
		/// </summary>
		public static SymbolAtom IdKeyword = SymbolTable.getSymbol("&id");
	}
	
	[System.Serializable()]
	public partial class TyperConstants
	{
		/// <summary>
		/// Zero is an IntegerAtom built from the long literal 0L, so it is a runtime atom rather
		/// than a C# integer.
		/// </summary>
		public static IntegerAtom Zero = new IntegerAtom(0L);
		public static StringAtom Semicolon = new StringAtom(";");
		/// <summary>
		/// Several labels keep their separating space inside the value. Appending the text x to
		/// FunctionLabel gives "Function x" without needing the Space atom, and CloseBraceSpace is
		/// a closing brace followed by one space.
		/// </summary>
		public static StringAtom ProjectScopeLabel = new StringAtom("*Project Scope* ");
		public static StringAtom FunctionLabel = new StringAtom("Function ");
		public static StringAtom CloseBraceSpace = new StringAtom("} ");
		/// <summary>
		/// Padded on both sides, so joining a, this atom and b yields "a := b".
		/// </summary>
		public static StringAtom AssignSeparator = new StringAtom(" := ");
		public static StringAtom Empty = new StringAtom("");
		public static StringAtom Space = new StringAtom(" ");
		public static StringAtom OpenBrace = new StringAtom("{");
	}
	
	/// <summary>
	/// Overrides initialize from its base class; initialize fills env with this file's rules when
	/// the file is loaded by the runtime.
	/// </summary>
	[System.Serializable()]
	public class TyperRuleFile: Zenletia.Kablok.Runtime.utils.FileBase
	{
		#region Initialize
	
		/// <summary>
		/// Needs env to already bind the symbol segment, because DeclareSegment looks it up before
		/// anything else runs. Each helper returns a result that is then driven through all its
		/// solutions by forceAllSolutions. So every step finishes, and whatever it binds in the
		/// shared env is in place, before the next line starts.
		/// </summary>
		public override System.Int32 initialize(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{	
			// DeclareSegment returns the application of segment without running it, so this
			// forceAllSolutions is what executes it. Doing it on this line makes that application
			// complete before DeclareTopLevel builds its forms on the next.
			DeclareSegment(env, globals).forceAllSolutions();
			DeclareTopLevel(env, globals).forceAllSolutions();
			
			((Sexp) Compound.nil).forceAllSolutions();
			
			// The next three definitions all receive the <- symbol, each through a different
			// constructor class. They run in this order against the same env and globals.
			PairTypeConstructor.Define(TyperSymbols.Assign, env, globals).forceAllSolutions();
			
			ElementTypeConstructor.Define(TyperSymbols.Assign, env, globals).forceAllSolutions();
			
			PairConstructor.DefineConstructor(TyperSymbols.Assign, env, globals).forceAllSolutions();
			
			// The only step given <-* rather than <-.
			BuiltinTypeConstructor.DefineConstructor(TyperSymbols.AssignMany, env, globals).forceAllSolutions();
			
			((Sexp) new ExpressionListTypeProperty(env, globals)).forceAllSolutions();
			
			// From here on, each step receives one of the keyword symbols &id, &type and &function
			// from TyperSymbols.
			StructTypeConstructor.DefineTypeVariable(TyperSymbols.IdKeyword, env, globals).forceAllSolutions();
			
			SegmentRule.Install(TyperSymbols.TypeKeyword, env, globals).forceAllSolutions();
			
			TypeCheckRule.Install(TyperSymbols.FunctionKeyword, env, globals).forceAllSolutions();
	
			// Reached only when every forced step above returns without throwing. The value 1 is a
			// fixed constant and does not depend on what any step produced.
			return 1;
		}
		
		#endregion
		
		#region Scope Declarations
		#region .: top-level :.
		
		/// <summary>
		/// Builds and forces two forms against env and globals, then returns a third unforced. The
		/// caller must force the returned TypeMatchProperty, as initialize does immediately.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DeclareTopLevel(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			//Empty List
			((Sexp) Compound.nil).forceAllSolutions();
	
			((Sexp) new ConditionForm(env, globals)).forceAllSolutions();
			
			((Sexp) new PhpType(env, globals)).forceAllSolutions();
			
			// Constructing TypeMatchProperty does not force it, so returning it leaves the choice
			// of when it runs to the caller.
			return new TypeMatchProperty(env, globals);
		}
		#endregion
		#region .: segment :.
		
		/// <summary>
		/// Every statement before the return forces an empty list. The method's effect comes from
		/// its final line, which applies whatever env binds to segment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DeclareSegment(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			//Empty List
			((Sexp) Compound.nil).forceAllSolutions();
			
			//Empty List
			((Sexp) Compound.nil).forceAllSolutions();
			
			//Empty List
			((Sexp) Compound.nil).forceAllSolutions();
			
			//Empty List
			((Sexp) Compound.nil).forceAllSolutions();
			
			//Empty List
			((Sexp) Compound.nil).forceAllSolutions();
			
			//Empty List
			((Sexp) Compound.nil).forceAllSolutions();
			
			//Empty List
			((Sexp) Compound.nil).forceAllSolutions();
			
			//Empty List
			((Sexp) Compound.nil).forceAllSolutions();
			
			//Empty List
			((Sexp) Compound.nil).forceAllSolutions();
			
			//Empty List
			((Sexp) Compound.nil).forceAllSolutions();
			
			//Empty List
			((Sexp) Compound.nil).forceAllSolutions();
			
			//Empty List
			((Sexp) Compound.nil).forceAllSolutions();
			
			//Empty List
			((Sexp) Compound.nil).forceAllSolutions();
			
			//Empty List
			((Sexp) Compound.nil).forceAllSolutions();
			
			//Empty List
			((Sexp) Compound.nil).forceAllSolutions();
			
			//Empty List
			((Sexp) Compound.nil).forceAllSolutions();
			
			//Empty List
			((Sexp) Compound.nil).forceAllSolutions();
			
			//Empty List
			((Sexp) Compound.nil).forceAllSolutions();
			
			//Empty List
			((Sexp) Compound.nil).forceAllSolutions();
			
			//Empty List
			((Sexp) Compound.nil).forceAllSolutions();
			
			//Empty List
			((Sexp) Compound.nil).forceAllSolutions();
	
			// Looks up segment in env and applies it to the empty list cast to Compound, with null
			// as the second argument and the shared globals. The resulting Flowable is returned
			// unforced, and initialize forces it as its very first step.
			return env.lookupVariable(TyperSymbols.Segment).apply((Compound) Compound.nil, null, globals);
		}
		#endregion
		#endregion
	}
}
