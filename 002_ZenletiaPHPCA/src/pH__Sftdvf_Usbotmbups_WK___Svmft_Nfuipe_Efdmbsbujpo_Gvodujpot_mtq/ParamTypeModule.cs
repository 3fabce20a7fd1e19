/*
 * Registers four pattern-matching rules that turn parameter types and array dimension counts into
 * strings. The four rules are numbered cases of one closure class. Each rule pairs a matcher with
 * a body: the matcher checks the argument list and returns either a frame of bindings or the empty
 * stream, and the body runs in the closure's environment extended by that frame. The bodies call
 * back into the environment by symbol, so a dimension count is rendered by re-calling
 * get-array-dims-denoter with one less each time. The module's initialize method defines these
 * closures, along with others, under shared symbol names, and the symbol and constant tables hold
 * the interned atoms they use.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.matcher.pattern;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.definition;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Nfuipe_Efdmbsbujpo_Gvodujpot_mtq
{
	/// <summary>
	/// One closure class hosts four rules; the integer given at construction picks which matcher
	/// and body apply runs, and ParamTypeModule.initialize fixes that mapping for each instance it
	/// defines.
	/// </summary>
	[Serializable()]
	public class ParamTypeClosure : ClosureAtom
	{
		/// <summary>
		/// Rule selector: 0 gives a type's complete name, 1 renders array dimensions, 2 handles
		/// zero dimensions and 3 gives parameter type info.
		/// </summary>
		private int closureid = 0;

		public ParamTypeClosure(int cid, Environment env, Globals globals) : base( env)
		{
			
			closureid = cid;
		}

		
		
		/// <summary>
		/// Runs the selected matcher on args, and on a match returns the body's value. On no match
		/// the result depends on exp: the callxoperator symbol yields the empty stream, any other
		/// symbol is returned unchanged, and anything else raises OutOfTheLanguageException. An id
		/// outside 0 to 3 leaves frames null, so neither path runs and null is returned.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable frames = null;
			switch(this.closureid)
			{
				// Every case has the same shape: the head frame from the matcher is adjoined to
				// the captured env so the body can look up the names it bound.
				case 3:
				{
					frames = BindParamType(args, env, globals);
					if(frames != KStream.theEmptyStream)
						result = ResolveParamTypeInfo(env.adjoin((Frame)frames.getHead()), globals);
				}break;
				case 2:
				{
					frames = MatchZeroArg(args, env, globals);
					if(frames != KStream.theEmptyStream)
						result = EmptyStringResult(env.adjoin((Frame)frames.getHead()), globals);
				}break;
				case 1:
				{
					frames = BindDims(args, env, globals);
					if(frames != KStream.theEmptyStream)
						result = BuildArrayDimsString(env.adjoin((Frame)frames.getHead()), globals);
				}break;
				case 0:
				{
					frames = MatchTypeArg(args, env, globals);
					if(frames != KStream.theEmptyStream)
						result = ResolveCompleteName(env.adjoin((Frame)frames.getHead()), globals);
				}break;
			}

			// Reached only after a failed match; the test is a reference comparison against the
			// shared empty stream.
			if((frames == KStream.theEmptyStream) )
				if((exp == ParamSymbols.CallXOperator) )
					result = KStream.theEmptyStream;
				else if((exp is SymbolAtom) )
					result = exp;
				else
					throw new OutOfTheLanguageException(exp);
			return result;
		}
		
		
		/// <summary>
		/// Matches exactly one argument of any shape and binds it to param-type; zero, two or more
		/// arguments fail with the empty stream.
		/// </summary>
		public Flowable BindParamType(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if(((exp != Compound.nil && exp.cdr == Compound.nil) )
				 )
			{
				
				frame = frame.addBinding(new Binding( ParamSymbols.ParamType, (Flowable)exp.car));
				return frame;
			}
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable ResolveParamTypeInfo(Environment env, Globals globals)
		{
			// Builds the list (param-type "nothing"), applies the function bound to $param to it,
			// then applies get-param-type-info to a one-element list holding that result; both
			// functions are found by lookup at call time.
			return env.lookupVariable(ParamSymbols.GetParamTypeInfo).apply(env.lookupVariable(ParamSymbols.ParamMarker).apply(env.lookupVariable(ParamSymbols.ParamType).crossCons(Constants.NothingString.crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals);
		}
		
		public Flowable MatchZeroArg(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			// Succeeds only for a single argument that is equalp to the integer 0.
			if((((exp != Compound.nil && exp.cdr == Compound.nil) )&& (exp.car).equalp(Constants.Zero))
				 )
			{
				
				// The empty frame still counts as a match, because failure is signalled only by
				// the empty stream.
				return frame;
			}
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable EmptyStringResult(Environment env, Globals globals)
		{
			// A count of zero dimensions renders as the empty string, which ends the recursion in
			// BuildArrayDimsString.
			return Constants.EmptyString;
		}
		
		/// <summary>
		/// Same single-argument shape as BindParamType, but binds the value to dims.
		/// </summary>
		public Flowable BindDims(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if(((exp != Compound.nil && exp.cdr == Compound.nil) )
				 )
			{
				
				frame = frame.addBinding(new Binding( ParamSymbols.Dims, (Flowable)exp.car));
				return frame;
			}
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable BuildArrayDimsString(Environment env, Globals globals)
		{
			// Computes (string-append "[]" (get-array-dims-denoter (- dims 1))). For example, dims
			// 2 calls the denoter with 1, which calls it with 0; if that call reaches the zero
			// rule it returns "", so the chain builds "[]" and then "[][]".
			return env.lookupVariable(ParamSymbols.StringAppend).apply(Constants.BracketsString.crossCons(env.lookupVariable(ParamSymbols.GetArrayDimsDenoter).apply(env.lookupVariable(ParamSymbols.Minus).apply(env.lookupVariable(ParamSymbols.Dims).crossCons(Constants.One.crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
		}
		
		public Flowable MatchTypeArg(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if(((exp != Compound.nil && exp.cdr == Compound.nil) )
				 )
			{
				// The argument is bound to type only if AMHelper.isType accepts it as a vj-type;
				// otherwise the rule fails like a wrong argument count.
				if(AMHelper.isType(ParamSymbols.VjType, exp.car, env, globals))
					frame = frame.addBinding(new Binding( ParamSymbols.Type, (Flowable)exp.car));
				else
					return KStream.theEmptyStream;
				
				return frame;
			}
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable ResolveCompleteName(Environment env, Globals globals)
		{
			// Obtains the get-complete-name operation for the bound type through
			// MUtils.the_sexecuting and applies it to an empty argument list.
			return MUtils.the_sexecuting(ParamSymbols.GetCompleteName, env.lookupVariable(ParamSymbols.Type)).apply(Compound.nil, null, globals);
		}
	}
	
	
	/// <summary>
	/// Symbols are interned once through SymbolTable.getSymbol and kept as static fields, so the
	/// rules look them up and compare them as these same atoms.
	/// </summary>
	[Serializable()]
	public class ParamSymbols
	{
		
		
		public static SymbolAtom ParamListToString = SymbolTable.getSymbol("param-list->string");
		
		public static SymbolAtom TypeName = SymbolTable.getSymbol("type-name");
		
		public static SymbolAtom CompleteName = SymbolTable.getSymbol("complete-name");
		
		public static SymbolAtom ContextClassification = SymbolTable.getSymbol("context-classification");
		
		public static SymbolAtom Ref = SymbolTable.getSymbol("ref");
		
		public static SymbolAtom IdMarker = SymbolTable.getSymbol("$id");
		
		public static SymbolAtom VarName = SymbolTable.getSymbol("var-name");
		
		public static SymbolAtom GetTypeInfo = SymbolTable.getSymbol("get-type-info");
		
		public static SymbolAtom GetArrayDimsDenoter = SymbolTable.getSymbol("get-array-dims-denoter");
		
		public static SymbolAtom GetParamTypeInfo = SymbolTable.getSymbol("get-param-type-info");
		
		public static SymbolAtom ParamType = SymbolTable.getSymbol("param-type");
		
		public static SymbolAtom TheParam = SymbolTable.getSymbol("the-param");
		
		public static SymbolAtom EqualPredicate = SymbolTable.getSymbol("equal?");
		
		public static SymbolAtom ParamTypeName = SymbolTable.getSymbol("param-type-name");
		
		public static SymbolAtom AType = SymbolTable.getSymbol("a-type");
		
		public static SymbolAtom RestParams = SymbolTable.getSymbol("rest-params");
		
		public static SymbolAtom StringTemp = SymbolTable.getSymbol("string-temp");
		
		public static SymbolAtom FirstParam = SymbolTable.getSymbol("first-param");
		
		public static SymbolAtom CompleteNameWithAllInfo = SymbolTable.getSymbol("complete-name-with-all-info");
		
		public static SymbolAtom FieldKeyword = SymbolTable.getSymbol("field");
		
		public static SymbolAtom Dimensions = SymbolTable.getSymbol("dimensions");
		
		public static SymbolAtom Type = SymbolTable.getSymbol("type");
		
		public static SymbolAtom Dims = SymbolTable.getSymbol("dims");
		
		public static SymbolAtom GetCompleteName = SymbolTable.getSymbol("get-complete-name");
		
		/// <summary>
		/// apply compares against this atom by reference; a failed match whose exp is this symbol
		/// returns the empty stream instead of the symbol.
		/// </summary>
		public static SymbolAtom CallXOperator = SymbolTable.getSymbol("callxoperator");
		
		public static SymbolAtom ArrayMarker = SymbolTable.getSymbol("$array");
		
		public static SymbolAtom VjType = SymbolTable.getSymbol("vj-type");
		
		public static SymbolAtom GetExpType = SymbolTable.getSymbol("get-exp-type");
		
		public static SymbolAtom RefToCompleteNameStringInfo = SymbolTable.getSymbol("ref->complete-name-string-info");
		
		public static SymbolAtom StringAppend = SymbolTable.getSymbol("string-append");
		
		public static SymbolAtom ParamMarker = SymbolTable.getSymbol("$param");
		
		public static SymbolAtom TypeInfo = SymbolTable.getSymbol("type-info");
		
		public static SymbolAtom EmptySegmentPredicate = SymbolTable.getSymbol("empty-segment?");
		
		public static SymbolAtom OptionalDims = SymbolTable.getSymbol("optional-dims");
		
		public static SymbolAtom Minus = SymbolTable.getSymbol("-");
		
		public static SymbolAtom ConstructorName = SymbolTable.getSymbol("constructor-name");
		
		public static SymbolAtom MethodName = SymbolTable.getSymbol("method-name");
		public ParamSymbols()
		{
		}
	}
	
	/// <summary>
	/// Shared literal atoms that the rule bodies use as arguments and results.
	/// </summary>
	[Serializable()]
	public class Constants
	{
		
		
		/// <summary>
		/// The prefix BuildArrayDimsString adds once for each dimension.
		/// </summary>
		public static StringAtom BracketsString = new StringAtom("[]");
		
		public static IntegerAtom One = new IntegerAtom(1);
		
		public static StringAtom FieldSuffix = new StringAtom("_f");
		
		public static IntegerAtom Zero = new IntegerAtom(0);
		
		public static StringAtom LetKeyword = new StringAtom("let");
		
		public static StringAtom Comma = new StringAtom(",");
		
		/// <summary>
		/// The second element of the list passed to $param in ResolveParamTypeInfo.
		/// </summary>
		public static StringAtom NothingString = new StringAtom("nothing");
		
		public static StringAtom EmptyString = new StringAtom("");
		public Constants()
		{
		}
	}
	
	[Serializable()]
	public class ParamTypeModule : FileBase
	{
		/// <summary>
		/// Defines each closure in env and forces all solutions of each definition's result.
		/// get-array-dims-denoter receives rules 1 and 2, get-param-type-info receives rule 3 and a
		/// SyntaxClosure, and param-list-&gt;string receives two SyntaxClosures; defineVariable
		/// decides how repeated definitions under one name combine.
		/// </summary>
		public int initialize(Environment env, Globals globals)
		{
			((Sexp)(env.defineVariable(ParamSymbols.GetTypeInfo, new ParamTypeClosure(0, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(ParamSymbols.GetArrayDimsDenoter, new ParamTypeClosure(1, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(ParamSymbols.GetArrayDimsDenoter, new ParamTypeClosure(2, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(ParamSymbols.GetParamTypeInfo, new ParamTypeClosure(3, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(ParamSymbols.GetParamTypeInfo, new SyntaxClosure(0, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(ParamSymbols.ParamListToString, new SyntaxClosure(1, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(ParamSymbols.ParamListToString, new SyntaxClosure(2, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(ParamSymbols.RefToCompleteNameStringInfo, new SyntaxClosure(3, env, globals)))).forceAllSolutions();
			// Returns 1 once every definition has been made.
			return 1;
		}
	}
}
