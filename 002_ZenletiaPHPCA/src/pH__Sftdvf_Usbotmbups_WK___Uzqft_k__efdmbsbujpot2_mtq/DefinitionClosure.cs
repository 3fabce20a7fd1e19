/*
 * Evaluates a compiled definition body, with one closure class serving several closures: the
 * constructor's id decides which branch apply takes. Ids 1 to 3 accept only an empty argument
 * list, extend the environment with an empty frame, and then evaluate. Id 0 accepts exactly one
 * argument of type Scope. Conditionals are evaluated by flatmapping a test stream into an
 * ifinternalfunction that carries two branch labels, which is run back through ifmethod. When the
 * arguments do not match, the outcome depends on the exp passed to apply.
 */
using System;
using System.Dynamic;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__efdmbsbujpot2_mtq
{
	[Serializable()]
	public class DefinitionClosure:  ClosureAtom
	{
		/// <summary>
		/// Runs one branch of a conditional, chosen by label. The labels have leading zeros but are
		/// ordinary decimal literals, because C# has no octal literals, so 0137 is 137. Each label
		/// must match the numbers given to an ifinternalfunction elsewhere in this class. An
		/// unknown label returns null.
		/// </summary>
		public override Flowable ifmethod (int label, Environment env, Globals globals)
		{
			Flowable result = null;
			switch (label) {
			case 0137://if
					// Applies ArraySymbol to a list of Type followed by the elements of
					// DimensionOpt. The other branch of the same test, label 0138, returns Type
					// unchanged.
					result = env.lookupVariable(SymbolNames.ArraySymbol).apply(env.lookupVariable(SymbolNames.Type).crossCons(env.lookupVariable(SymbolNames.DimensionOpt).crossAppend(Compound.nil)), null, globals);
					break;
			case 0138://if
					result = env.lookupVariable(SymbolNames.Type);
					break;
			case 0135://if
					// This is the same pair of function-prefix branches as 0134 and 0133, used
					// when the class test takes this side.
					result = env.lookupVariable(SymbolNames.InsideFunction).flatmap(new ifinternalfunction(0132, 0131, this, env, globals));
					break;
			case 0136://if
					// Builds the ProcessingClass prefix and the Dot, then the result of the nested
					// InsideFunction test, so a function prefix can follow the class prefix.
					result = env.lookupVariable(SymbolNames.StringAppend).apply(
							MUtils.the_sexecuting(SymbolNames.ProcessingClass, env.lookupVariable(SymbolNames.StSymbol)).crossCons(((Sexp)StringConstants.Dot).crossCons(env.lookupVariable(SymbolNames.InsideFunction).flatmap(new ifinternalfunction(0134, 0133, this, env, globals)).crossCons(Compound.nil))), null, globals);
				break;
			case 0133:
				result = StringConstants.EmptyString;break;
			case 0134:
				result = env.lookupVariable(SymbolNames.StringAppend).apply(MUtils.the_sexecuting(SymbolNames.ProcessingFunction, env.lookupVariable(SymbolNames.StSymbol)).crossCons(((Sexp)StringConstants.Dot).crossCons(Compound.nil)),
							null, globals);
					break;
			case 0131:
				result = StringConstants.EmptyString;break;
			case 0132:
				result = env.lookupVariable(SymbolNames.StringAppend).apply(MUtils.the_sexecuting(SymbolNames.ProcessingFunction,env.lookupVariable(SymbolNames.StSymbol)).crossCons(((Sexp)StringConstants.Dot).crossCons(Compound.nil)),
							null, globals);
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Tests whether DimensionOpt is empty, then picks branch 0138 or 0137.
		/// </summary>
		public Flowable EvaluateSequence (Environment env, Globals globals)
		{
			return env.lookupVariable(SymbolNames.IsEmptySegment).apply(env.lookupVariable(SymbolNames.DimensionOpt).crossCons(Compound.nil), null, globals)
				.flatmap(new ifinternalfunction(0138, 0137, this, env, globals));
		}

		/// <summary>
		/// Appends a prefix, chosen by the InsideClass and InsideFunction tests, in front of the
		/// value of NameSymbol.
		/// </summary>
		public Flowable EvaluateCombined (Environment env, Globals globals)
		{
			return env.lookupVariable(SymbolNames.StringAppend).apply(env.lookupVariable(SymbolNames.InsideClass).flatmap(new ifinternalfunction(0136, 0135, this, env, globals)).crossCons(
					env.lookupVariable(SymbolNames.NameSymbol).crossCons(Compound.nil)), null, globals);
		}
		public Flowable EmptyResult (Environment env, Globals globals)
		{
		    return Compound.nil;
		}
		/// <summary>
		/// On success it returns a frame that binds ScopeKeyword to the single argument. On failure
		/// it returns KStream.theEmptyStream, which apply checks for.
		/// </summary>
		public Flowable BindSingleArgument (Compound exp, Environment env, Globals globals)
		{
		    Frame result = PairFrame.nil;
		    // Exactly one argument: the list is non-empty and its cdr is nil.
		    if(exp != Compound.nil && exp.cdr == Compound.nil)
		    {
		    	if(AMHelper.isType(SymbolNames.Scope, exp.car, env, globals))
			    	result = result.addBinding(new Binding(SymbolNames.ScopeKeyword, exp.car));
		    	else return KStream.theEmptyStream;
				return result;
		    } else return KStream.theEmptyStream;
		}
		public Flowable EvaluateWithBindings (Environment env, Globals globals)
		{
		    return env.lookupVariable(SymbolNames.EmptyMarker).apply(Compound.nil, null, globals);
		}

		/// <summary>
		/// Set once by the constructor and used only by apply's switch.
		/// </summary>
		private int closureid = 0;

		public DefinitionClosure(int cid, Environment env, Globals globals) : base(env) { this.closureid = cid; }

		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable temp = null;
			switch (closureid){
			// Any non-empty argument list leaves result null and temp as the empty stream, which
			// sends control to the mismatch handling below.
			case 0003: if(args == Compound.nil) {temp = PairFrame.nil; result = EvaluateSequence(env.adjoin(temp.getHead()), globals);} else temp = KStream.theEmptyStream; break;
			case 0002: if(args == Compound.nil) {temp = PairFrame.nil; result = EvaluateCombined(env.adjoin(temp.getHead()), globals);} else temp = KStream.theEmptyStream; break;
			case 0001: if(args == Compound.nil) {temp = PairFrame.nil; result = EmptyResult(env.adjoin(temp.getHead()), globals);} else temp = KStream.theEmptyStream; break;
			// The frame is only adjoined when binding succeeded.
			case 0000: temp = BindSingleArgument(args, env, globals);
						if(temp != KStream.theEmptyStream)
							result = EvaluateWithBindings(env.adjoin(temp.getHead()), globals);
						break;
			}
			// On a mismatch, CallXOperator yields the empty stream, a SymbolAtom is returned as
			// is, and any other exp raises OutOfTheLanguageException. An id outside 0 to 3 skips
			// every case and returns null.
			if(temp == KStream.theEmptyStream)
				if(exp == SymbolNames.CallXOperator) result = KStream.theEmptyStream;
				else if(exp is SymbolAtom) result = exp;
				else throw new OutOfTheLanguageException(exp);
			return result;
		}
	}
}
