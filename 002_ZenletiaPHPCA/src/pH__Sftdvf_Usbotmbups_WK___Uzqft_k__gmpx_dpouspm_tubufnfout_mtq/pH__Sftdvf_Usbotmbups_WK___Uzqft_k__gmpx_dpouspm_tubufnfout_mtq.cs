/*
 * Implements two interpreter closures whose apply method dispatches on the integer id fixed at
 * construction. Each id first binds its arguments into a fresh frame, then runs a body method in
 * the captured environment extended by that frame. Binders return KStream.theEmptyStream when the
 * argument list has the wrong length or type, and apply then falls back on the call expression.
 * LetrecClosure either evaluates a flow-control body that saves, overrides and restores shared
 * environment variables around building a result, or resets MyType. VariableAccessClosure pairs
 * getters and setters for TSelf and EmbeddedComments, looked up through the closure's environment.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.lists;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.numerics;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.strings;
using Zenletia.Kablok.Runtime.parser.sexpressions.quoting;
using Zenletia.Kablok.Runtime.matcher;
using w=Zenletia.Kablok.Runtime.evaluator.Globals;
using o=Zenletia.Kablok.Runtime.parser;
using Atoms = Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using AM = Zenletia.Kablok.Runtime.matcher.AMHelper;
using Lang = Zenletia.Kablok.Runtime.parser.sexpressions;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq{
/// <summary>
/// Two bodies selected by closureid: id 1 builds a flow-control translation from one argument, and
/// id 0 accepts one Scope-typed argument and returns a reset MyType.
/// </summary>
[System.Serializable]
public class LetrecClosure : ClosureAtom {
/////////IUIIIII////////BindSingleArgument/////////////////////////////////////////////////
			public Flowable BindSingleArgument(Compound exp, Environment env, w globals) {
			// Succeeds only for exactly one argument and binds it to Tl. An empty list, or two or
			// more arguments, yields the empty stream, which apply treats as a failed match; for
			// example (a) gives a frame with Tl = a, while (a b) fails.
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil){
				if (exp.cdr == Compound.nil){
						cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Tl,(Flowable)exp.car));
	return cframe;
				}else{return KStream.theEmptyStream;}
			}else{return KStream.theEmptyStream;}
		}
/////////IIIIIII////////EvaluateLetrecBody/////////////////////////////////////////////////
			public Flowable EvaluateLetrecBody(Environment env, w globals) {
			((Sexp)env.defineVariable(TranslatorSymbols.OldIterativeStructure,env.lookupVariable(TranslatorSymbols.CurrentIterativeStructure))).forceAllSolutions();
			// The previous value was just saved into OldIterativeStructure, so it can be put back
			// once Result has been built.
			env.setVariable(TranslatorSymbols.CurrentIterativeStructure,env.lookupVariable(TranslatorSymbols.Self)).forceAllSolutions();
			// Pushes PrefixMarker onto FlowControlStatsStack by calling ConsSegment with the
			// marker and the current stack; the matching SegmentRest call near the end takes it
			// off again.
			env.setVariable(TranslatorSymbols.FlowControlStatsStack,env.lookupVariable(TranslatorSymbols.ConsSegment).apply(((Sexp)ResourceStrings.PrefixMarker).crossCons(env.lookupVariable(TranslatorSymbols.FlowControlStatsStack).crossCons((Flowable)Compound.nil)),null,globals)).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.ResultantCondition,(Flowable)Compound.nil)).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.ResultantConditionBlock,(Flowable)Compound.nil)).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.ConditionPrestats,env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil,null,globals))).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.OldInsideFlowControlStatement,env.lookupVariable(TranslatorSymbols.InsideFlowControlStatement))).forceAllSolutions();
			// Stays TRUE while NewStmt and Result are built; the earlier value was saved in
			// OldInsideFlowControlStatement.
			env.setVariable(TranslatorSymbols.InsideFlowControlStatement,(Flowable)Globals.TRUE).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.NewStmt,ResolveAlternatives(env,globals))).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.Result,env.lookupVariable(TranslatorSymbols.TempBlockMarker).apply(env.lookupVariable(TranslatorSymbols.PrintWarning).apply(env.lookupVariable(TranslatorSymbols.LogMemberNotSupported).crossCons(((Sexp)ResourceStrings.SuffixMarker).crossCons(((Sexp)ResourceStrings.PrefixMarker).crossCons(Compound.nil))),null,globals).crossCons(env.lookupVariable(TranslatorSymbols.DeclareMarker).apply(env.lookupVariable(TranslatorSymbols.Arrow).apply(env.lookupVariable(TranslatorSymbols.Expression).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(TranslatorSymbols.NewStmt).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil)),null,globals))).forceAllSolutions();
			// The restores run only after Result is fully built, in reverse order of the setup. If
			// any earlier call throws, none of them run and the shared variables keep their
			// overridden values.
			env.setVariable(TranslatorSymbols.FlowControlStatsStack,env.lookupVariable(TranslatorSymbols.SegmentRest).apply(env.lookupVariable(TranslatorSymbols.FlowControlStatsStack).crossCons(Compound.nil),null,globals)).forceAllSolutions();
			env.setVariable(TranslatorSymbols.CurrentIterativeStructure,env.lookupVariable(TranslatorSymbols.OldIterativeStructure)).forceAllSolutions();
			env.setVariable(TranslatorSymbols.InsideFlowControlStatement,env.lookupVariable(TranslatorSymbols.OldInsideFlowControlStatement)).forceAllSolutions();
			// Result is read back from the environment; the pop and restores above do not touch
			// it.
			return env.lookupVariable(TranslatorSymbols.Result);}
/////////IIIIIII////////ResolveAlternatives/////////////////////////////////////////////////
			public Flowable ResolveAlternatives(Environment env, w globals) {
			// Takes the head of the solutions of Arrow applied to Statement, then tries two shapes
			// in order. For (SeqMarker a b), S0 holds the tail (a b) and is passed through
			// crossAppend rather than crossCons. Any other expression is passed through crossCons
			// as one element.
			Sexp expr = env.lookupVariable(TranslatorSymbols.Arrow).apply(env.lookupVariable(TranslatorSymbols.Statement).crossCons((Flowable)Compound.nil),null,globals).getHead();
			Flowable envbindings = null;
			Frame cframe = PairFrame.nil;
			if ((envbindings = MatchExpression(expr,cframe,env,globals)) != KStream.theEmptyStream){
				// Adjoining the match frame makes S0 visible to the following lookup; the
				// reassigned env is local to this method.
				env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)envbindings.getHead());
				return env.lookupVariable(TranslatorSymbols.SeqMarker).apply(env.lookupVariable(TranslatorSymbols.S0).crossAppend((Flowable)Compound.nil),null,globals);
			}else if ((envbindings = AddToFrame(expr,PairFrame.nil,env,globals)) != KStream.theEmptyStream){
				// AddToFrame binds X to the whole expression, so this branch handles whatever the
				// SeqMarker test rejected.
				env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)envbindings.getHead());
				return env.lookupVariable(TranslatorSymbols.SeqMarker).apply(env.lookupVariable(TranslatorSymbols.X).crossCons((Flowable)Compound.nil),null,globals);
			}else{return Globals.FALSE;}
		}
/////////IIIIIII////////AddToFrame/////////////////////////////////////////////////
			public Flowable AddToFrame(Sexp expr, Frame cframe, Environment env, w globals) {
			// Binds X unconditionally and returns a frame, never the empty stream.
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.X,(Flowable)expr));
			return cframe;}
/////////IIIIIII////////MatchExpression/////////////////////////////////////////////////
			public Flowable MatchExpression(Sexp exp, Frame cframe, Environment env, w globals) {
			// A null result from the functor check means no match and gives the empty stream.
			// Otherwise the checked expression's cdr, the part after the functor, is bound as a
			// segment.
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)TranslatorSymbols.SeqMarker)) != null) 
			return MatchSegmentTail(((Compound)exp).cdr,cframe,env,globals);
			return KStream.theEmptyStream;}
/////////IIIIIII////////MatchSegmentTail/////////////////////////////////////////////////
			public Flowable MatchSegmentTail(Compound exp, Frame cframe, Environment env, w globals) {
			return BindSegment(exp,exp,cframe,env,globals);}
/////////IIIIIII////////BindSegment/////////////////////////////////////////////////
			public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, w globals) {
			// Wraps the whole tail in a SegmentAtom ending at Compound.nil, so S0 stands for every
			// remaining element rather than only the first.
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.S0,(Flowable)new SegmentAtom(exp,Compound.nil)));
			return cframe;}
/////////IIIIIII////////BindTypedArgument/////////////////////////////////////////////////
			public Flowable BindTypedArgument(Compound exp, Environment env, w globals) {
			// Requires exactly one argument, like BindSingleArgument, and also that the argument
			// passes AM.isType against Scope.
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil){
				if (exp.cdr == Compound.nil){
						// A single argument of another type fails with the empty stream, just as a
						// wrong count does.
						if (AM.isType(TranslatorSymbols.Scope,exp.car,env,globals)) cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Sco,(Flowable)exp.car));
						else return KStream.theEmptyStream;
	return cframe;
				}else{return KStream.theEmptyStream;}
			}else{return KStream.theEmptyStream;}
		}
/////////IIIIIII////////DefineAndRunBody/////////////////////////////////////////////////
			public Flowable DefineAndRunBody(Environment env, w globals) {
			// MyType is overwritten with the result of NullType before ReturnKeyword is applied to
			// it, so the returned form carries that reset value.
			env.setVariable(TranslatorSymbols.MyType,env.lookupVariable(TranslatorSymbols.NullType).apply(Compound.nil,null,globals)).forceAllSolutions();
			return env.lookupVariable(TranslatorSymbols.ReturnKeyword).apply(env.lookupVariable(TranslatorSymbols.MyType).crossCons((Flowable)Compound.nil),null,globals);}
		/// <summary>
		/// Selects which binder and body pair apply runs; only the constructor sets it.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// The environment passed to base is the one the bodies extend with argument frames;
		/// globals is not stored.
		/// </summary>
		public LetrecClosure (int cid,Environment env, w globals):base(env){
		closureid = cid;
	}
		public override Flowable apply(Compound args, Flowable exp, w globals){
			Flowable result = null;
			Flowable envbindings = null;
			// Each case binds first and runs its body only when binding did not yield the empty
			// stream.
			switch (closureid) {
			case 1:
								envbindings = BindSingleArgument( (Compound) args, env, globals);
				if (envbindings!= KStream.theEmptyStream){result = EvaluateLetrecBody(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)envbindings.getHead()), globals);}
			break;
			case 0:
								envbindings = BindTypedArgument( (Compound) args, env, globals);
				if (envbindings!= KStream.theEmptyStream){result = DefineAndRunBody(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)envbindings.getHead()), globals);}
			break;
			}
			// Fallback when binding fails: a CallXOperator call returns the empty stream, a symbol
			// call expression is returned unchanged, and any other expression raises
			// OutOfTheLanguageException. An id with no case leaves envbindings null, so neither a
			// body nor this fallback runs and null is returned.
			if (envbindings == KStream.theEmptyStream){
			if(exp == TranslatorSymbols.CallXOperator) 
				result = KStream.theEmptyStream;
			else if(exp is SymbolAtom)
				result = exp;
			else throw new OutOfTheLanguageException(exp);
			}
			return result;
		}
}
/// <summary>
/// Accessor closures: ids 3 and 2 read and write TSelf, and ids 1 and 0 read and write
/// EmbeddedComments.
/// </summary>
[System.Serializable]
public class VariableAccessClosure : ClosureAtom {
/////////IIIIIII////////ReturnStoredValue/////////////////////////////////////////////////
			public Flowable ReturnStoredValue(Environment env, w globals) {
			return env.lookupVariable(TranslatorSymbols.TSelf);}
/////////IIIIIII////////BindFirstArgument/////////////////////////////////////////////////
			public Flowable BindFirstArgument(Compound exp, Environment env, w globals) {
			// Accepts exactly one argument and binds it to Me for StoreValue; other counts give
			// the empty stream.
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil){
				if (exp.cdr == Compound.nil){
						cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Me,(Flowable)exp.car));
	return cframe;
				}else{return KStream.theEmptyStream;}
			}else{return KStream.theEmptyStream;}
		}
/////////IIIIIII////////StoreValue/////////////////////////////////////////////////
			public Flowable StoreValue(Environment env, w globals) {
			// Returns whatever setVariable returns rather than a fresh lookup, unlike
			// SaveAndReturn.
			return env.setVariable(TranslatorSymbols.TSelf,env.lookupVariable(TranslatorSymbols.Me));}
/////////IIIIIII////////ReturnSavedValue/////////////////////////////////////////////////
			public Flowable ReturnSavedValue(Environment env, w globals) {
			return env.lookupVariable(TranslatorSymbols.EmbeddedComments);}
/////////IIIIIII////////BindSavedArgument/////////////////////////////////////////////////
			public Flowable BindSavedArgument(Compound exp, Environment env, w globals) {
			// Accepts exactly one argument and binds it to Comments for SaveAndReturn.
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil){
				if (exp.cdr == Compound.nil){
						cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Comments,(Flowable)exp.car));
	return cframe;
				}else{return KStream.theEmptyStream;}
			}else{return KStream.theEmptyStream;}
		}
/////////IIIIIII////////SaveAndReturn/////////////////////////////////////////////////
			public Flowable SaveAndReturn(Environment env, w globals) {
			// Forces the assignment before reading EmbeddedComments back, so the returned value is
			// the one just copied from Comments.
			env.setVariable(TranslatorSymbols.EmbeddedComments,env.lookupVariable(TranslatorSymbols.Comments)).forceAllSolutions();
			return env.lookupVariable(TranslatorSymbols.EmbeddedComments);}
		private int closureid = 0;
		public VariableAccessClosure (int cid,Environment env, w globals):base(env){
		closureid = cid;
	}
		public override Flowable apply(Compound args, Flowable exp, w globals){
			Flowable result = null;
			Flowable envbindings = null;
			switch (closureid) {
			case 3:
				// Zero-argument getter: instead of calling a binder, it adjoins the head of
				// PairFrame.nil. Any argument sets the empty stream and routes the call into the
				// fallback below.
				if (args == Compound.nil) { 
				envbindings = PairFrame.nil;
				result = ReturnStoredValue(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)envbindings.getHead()), globals);
				}else envbindings = KStream.theEmptyStream;
			break;
			case 2:
								// One-argument setter for TSelf.
								envbindings = BindFirstArgument( (Compound) args, env, globals);
				if (envbindings!= KStream.theEmptyStream){result = StoreValue(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)envbindings.getHead()), globals);}
			break;
			case 1:
				// Same zero-argument rule as id 3, but reads EmbeddedComments.
				if (args == Compound.nil) { 
				envbindings = PairFrame.nil;
				result = ReturnSavedValue(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)envbindings.getHead()), globals);
				}else envbindings = KStream.theEmptyStream;
			break;
			case 0:
								// One-argument setter for EmbeddedComments.
								envbindings = BindSavedArgument( (Compound) args, env, globals);
				if (envbindings!= KStream.theEmptyStream){result = SaveAndReturn(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)envbindings.getHead()), globals);}
			break;
			}
			// Same fallback as in LetrecClosure: an empty stream for CallXOperator, the symbol
			// itself for a symbol call expression, and an exception otherwise.
			if (envbindings == KStream.theEmptyStream){
			if(exp == TranslatorSymbols.CallXOperator) 
				result = KStream.theEmptyStream;
			else if(exp is SymbolAtom)
				result = exp;
			else throw new OutOfTheLanguageException(exp);
			}
			return result;
		}
}}
