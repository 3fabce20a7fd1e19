/*
 * Registers a relation object in an evaluator environment and, when its body runs, fills that
 * environment with a fixed set of bindings built from closures and from Segment results. Install
 * and the constructor bind the same instance under the given functor and under VjStatement.
 * execbody defines the embedded-comment bindings, then the self and clone bindings, then applies
 * Myself to a one-element list holding Self, and last defines ToType and Trans. match splits a
 * compound of at least two items into Expression, Statement and a Comments segment. The eleven
 * Match…Keyword tests serve ExpandQuery, which picks a branch by the first token the head of
 * ForToken matches.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq
{
/// <summary>
/// A TypeConstructor keyed by DeclareToken whose type is VjStatement.
/// </summary>
[Serializable]
public class RelationDefinition : TypeConstructor
{
	/// <summary>
	/// Builds the relation over env and binds it under functor; the constructor has already bound
	/// the same instance under VjStatement, so one object is reachable by two names.
	/// </summary>
	public static Flowable Install( SymbolAtom functor,  Environment env,  Globals globals) => env.defineVariable(functor,(Flowable) new RelationDefinition(env, globals));

	/// <summary>
	/// DefineListRules binds Myself, and the third step looks up and applies Myself, so that step
	/// must stay after DefineListRules. Each step's stream is forced with forceAllSolutions before
	/// the next step runs. LetrecClosure 0 backs ToType and 1 backs Trans. DefineListRules binds
	/// TSelf and MyType to the empty list and Myself and Clone to VariableAccessClosure 2 and 3. It
	/// forces every definition but the last, which it returns for execbody to force.
	/// </summary>
	public override void execbody(Environment env, Globals globals) { DefineAppendRules(env, globals).forceAllSolutions(); DefineListRules(env, globals).forceAllSolutions(); env.lookupVariable(TranslatorSymbols.Myself).apply(env.lookupVariable(TranslatorSymbols.Self).crossCons(Compound.nil), null, globals).forceAllSolutions(); env.defineVariable(TranslatorSymbols.ToType,(Flowable) new LetrecClosure(0,env,globals)); env.defineVariable(TranslatorSymbols.Trans,(Flowable) new LetrecClosure(1,env,globals)); } 	public Flowable DefineListRules(Environment env, Globals globals){ ((Sexp)env.defineVariable(TranslatorSymbols.TSelf, Compound.nil)).forceAllSolutions(); ((Sexp)env.defineVariable(TranslatorSymbols.Myself,(Flowable) new VariableAccessClosure(2,env,globals))).forceAllSolutions(); ((Sexp)env.defineVariable(TranslatorSymbols.MyType, Compound.nil)).forceAllSolutions(); return env.defineVariable(TranslatorSymbols.Clone,(Flowable) new VariableAccessClosure(3,env,globals)); } 	
	/// <summary>
	/// Looks up EmbeddedCommentsToken, then runs ExpandQuery, so EmbeddedCommentsToken and Segment
	/// must already be bound in env before EmbeddedComments is defined from applying the first to
	/// the second's result appended to nil. SetEmbeddedComments and GetEmbeddedComments get
	/// VariableAccessClosure 0 and 1. The last definition is returned unforced; execbody forces it.
	/// </summary>
	public Flowable DefineAppendRules(Environment env, Globals globals){ ((Sexp)env.defineVariable(TranslatorSymbols.EmbeddedComments, env.lookupVariable(TranslatorSymbols.EmbeddedCommentsToken).apply(ExpandQuery(env, globals).crossAppend(Compound.nil), null, globals))).forceAllSolutions(); ((Sexp)env.defineVariable(TranslatorSymbols.SetEmbeddedComments,(Flowable) new VariableAccessClosure(0,env,globals))).forceAllSolutions(); return env.defineVariable(TranslatorSymbols.GetEmbeddedComments,(Flowable) new VariableAccessClosure(1,env,globals)); } 	
	/// <summary>
	/// Tests the head of ForToken against While, Try, Catch, Finally, If, Do, For, Switch, Case,
	/// ClassDecl and MethodDecl in that order, and the first match wins. The branch adjoins the
	/// head of the matcher's result to env and returns Segment applied to a list of Segment(nil)
	/// results. That list has two items for While, Finally, For and Switch, three for Catch, If and
	/// Do, and one for Try, ClassDecl and MethodDecl. Case and the no-match case return
	/// Segment(nil) directly. For example, a head equal to CatchToken yields Segment over three
	/// Segment(nil) values.
	/// </summary>
	public Flowable ExpandQuery(Environment env, Globals globals){ Sexp head = ((Sexp)TranslatorSymbols.ForToken).getHead(); Flowable result = null; Frame frame = PairFrame.nil; if((result = MatchLambdaKeyword(head,PairFrame.nil,env,globals)) != KStream.theEmptyStream) { env = env.adjoin((Frame)result.getHead()); return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals); } else if((result = MatchQuoteKeyword(head,PairFrame.nil,env,globals)) != KStream.theEmptyStream) { env = env.adjoin((Frame)result.getHead()); return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals); } else if((result = MatchSetKeyword(head,PairFrame.nil,env,globals)) != KStream.theEmptyStream) { env = env.adjoin((Frame)result.getHead()); return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(Compound.nil))), null, globals); } else if((result = MatchDefineKeyword(head,PairFrame.nil,env,globals)) != KStream.theEmptyStream) { env = env.adjoin((Frame)result.getHead()); return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals); } else if((result = MatchBeginKeyword(head,PairFrame.nil,env,globals)) != KStream.theEmptyStream) { env = env.adjoin((Frame)result.getHead()); return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(Compound.nil))), null, globals); } else if((result = MatchLetKeyword(head,PairFrame.nil,env,globals)) != KStream.theEmptyStream) { env = env.adjoin((Frame)result.getHead()); return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(Compound.nil))), null, globals); } else if((result = MatchCondKeyword(head,PairFrame.nil,env,globals)) != KStream.theEmptyStream) { env = env.adjoin((Frame)result.getHead()); return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals); } else if((result = MatchIfKeyword(head,PairFrame.nil,env,globals)) != KStream.theEmptyStream) { env = env.adjoin((Frame)result.getHead()); return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals); } else if((result = MatchNotKeyword(head,PairFrame.nil,env,globals)) != KStream.theEmptyStream) { env = env.adjoin((Frame)result.getHead()); return env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals); } else if((result = MatchOrKeyword(head,PairFrame.nil,env,globals)) != KStream.theEmptyStream) { env = env.adjoin((Frame)result.getHead()); return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals); } else if((result = MatchAndKeyword(head,PairFrame.nil,env,globals)) != KStream.theEmptyStream) { env = env.adjoin((Frame)result.getHead()); return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals); } else {result = PairFrame.nil; env = env.adjoin((Frame)result.getHead()); return env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals); } 	}
	/// <summary>
	/// Succeeds when expr equals MethodDeclToken, or is a typed expression whose inner expression
	/// equals it, and then returns cframe unchanged. Otherwise it returns the empty stream. It adds
	/// no bindings and does not read env or globals.
	/// </summary>
	public Flowable MatchAndKeyword(Sexp expr,Frame cframe,Environment env,Globals globals) { if(!expr.equalp(TranslatorSymbols.MethodDeclToken)) if(!expr.typedExpressionp() || !expr.getExpression().equalp(TranslatorSymbols.MethodDeclToken)) return KStream.theEmptyStream; return cframe; }
	/// <summary>
	/// Same two-way test as MatchAndKeyword, against ClassDeclToken.
	/// </summary>
	public Flowable MatchOrKeyword(Sexp expr,Frame cframe,Environment env,Globals globals) { if(!expr.equalp(TranslatorSymbols.ClassDeclToken)) if(!expr.typedExpressionp() || !expr.getExpression().equalp(TranslatorSymbols.ClassDeclToken)) return KStream.theEmptyStream; return cframe; }
	/// <summary>
	/// Same test against CaseToken; in ExpandQuery this branch returns Segment(nil) without
	/// building a list.
	/// </summary>
	public Flowable MatchNotKeyword(Sexp expr,Frame cframe,Environment env,Globals globals) { if(!expr.equalp(TranslatorSymbols.CaseToken)) if(!expr.typedExpressionp() || !expr.getExpression().equalp(TranslatorSymbols.CaseToken)) return KStream.theEmptyStream; return cframe; }
	/// <summary>
	/// Same test against SwitchToken.
	/// </summary>
	public Flowable MatchIfKeyword(Sexp expr,Frame cframe,Environment env,Globals globals) { if(!expr.equalp(TranslatorSymbols.SwitchToken)) if(!expr.typedExpressionp() || !expr.getExpression().equalp(TranslatorSymbols.SwitchToken)) return KStream.theEmptyStream; return cframe; }
	/// <summary>
	/// Same test against ForToken, the symbol ExpandQuery takes its head from.
	/// </summary>
	public Flowable MatchCondKeyword(Sexp expr,Frame cframe,Environment env,Globals globals) { if(!expr.equalp(TranslatorSymbols.ForToken)) if(!expr.typedExpressionp() || !expr.getExpression().equalp(TranslatorSymbols.ForToken)) return KStream.theEmptyStream; return cframe; }
	/// <summary>
	/// Same test against DoToken.
	/// </summary>
	public Flowable MatchLetKeyword(Sexp expr,Frame cframe,Environment env,Globals globals) { if(!expr.equalp(TranslatorSymbols.DoToken)) if(!expr.typedExpressionp() || !expr.getExpression().equalp(TranslatorSymbols.DoToken)) return KStream.theEmptyStream; return cframe; }
	/// <summary>
	/// Same test against IfToken.
	/// </summary>
	public Flowable MatchBeginKeyword(Sexp expr,Frame cframe,Environment env,Globals globals) { if(!expr.equalp(TranslatorSymbols.IfToken)) if(!expr.typedExpressionp() || !expr.getExpression().equalp(TranslatorSymbols.IfToken)) return KStream.theEmptyStream; return cframe; }
	/// <summary>
	/// Same test against FinallyToken.
	/// </summary>
	public Flowable MatchDefineKeyword(Sexp expr,Frame cframe,Environment env,Globals globals) { if(!expr.equalp(TranslatorSymbols.FinallyToken)) if(!expr.typedExpressionp() || !expr.getExpression().equalp(TranslatorSymbols.FinallyToken)) return KStream.theEmptyStream; return cframe; }
	/// <summary>
	/// Same test against CatchToken.
	/// </summary>
	public Flowable MatchSetKeyword(Sexp expr,Frame cframe,Environment env,Globals globals) { if(!expr.equalp(TranslatorSymbols.CatchToken)) if(!expr.typedExpressionp() || !expr.getExpression().equalp(TranslatorSymbols.CatchToken)) return KStream.theEmptyStream; return cframe; }
	/// <summary>
	/// Same test against TryToken.
	/// </summary>
	public Flowable MatchQuoteKeyword(Sexp expr,Frame cframe,Environment env,Globals globals) { if(!expr.equalp(TranslatorSymbols.TryToken)) if(!expr.typedExpressionp() || !expr.getExpression().equalp(TranslatorSymbols.TryToken)) return KStream.theEmptyStream; return cframe; }
	/// <summary>
	/// Same test against WhileToken; ExpandQuery tries this matcher first.
	/// </summary>
	public Flowable MatchLambdaKeyword(Sexp expr,Frame cframe,Environment env,Globals globals) { if(!expr.equalp(TranslatorSymbols.WhileToken)) if(!expr.typedExpressionp() || !expr.getExpression().equalp(TranslatorSymbols.WhileToken)) return KStream.theEmptyStream; return cframe; }

	/// <summary>
	/// Needs at least two items: an empty or one-item list returns the empty stream. It binds
	/// Expression to the first item and Statement to the second, then hands the rest to
	/// BindSegment. For (e s c1 c2) the frame gets Expression=e, Statement=s and Comments as a
	/// segment over (c1 c2). For (e s), Comments is a segment over nil.
	/// </summary>
	public override Flowable match(Compound exp, Environment env, Globals globals) { Frame cframe = PairFrame.nil; if(exp != Compound.nil) { cframe = cframe.addBinding(new Binding(TranslatorSymbols.Expression,(Flowable)exp.car)); exp = exp.cdr;} else return KStream.theEmptyStream; if(exp != Compound.nil) { cframe = cframe.addBinding(new Binding(TranslatorSymbols.Statement,(Flowable)exp.car)); exp = exp.cdr;} else return KStream.theEmptyStream; return BindSegment(exp,exp,cframe,env,globals); }
	/// <summary>
	/// Wraps the whole remaining list as a SegmentAtom ending at nil, binds it to Comments, and
	/// returns the frame addBinding produced.
	/// </summary>
	public Flowable BindSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) => cframe = cframe.addBinding(new Binding(TranslatorSymbols.Comments, (Flowable)new SegmentAtom(exp, Compound.nil)));
	/// <summary>
	/// Passes DeclareToken to the TypeConstructor base, stores env and globals, sets type to
	/// VjStatement, and binds this instance under VjStatement in e, so constructing one already
	/// changes e.
	/// </summary>
	public RelationDefinition(Environment e,Globals g):base(TranslatorSymbols.DeclareToken) { env = e;globals = g; type=TranslatorSymbols.VjStatement; e.defineVariable(TranslatorSymbols.VjStatement, this); }
}
}
