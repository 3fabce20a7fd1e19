/*
 * A single closure class that stands for four member methods of the relation type, chosen by the
 * closureid set at construction. apply checks the arguments for the chosen id, adjoins the match
 * frame to the captured environment, and runs the matching body. Every body works on variables
 * shared through that environment: TypeKeyword, TSelf, Me, LeftSide and RightSide. GetExpTypeBody
 * also calls back into ifmethod through numbered labels.
 */
#pragma warning disable 109
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq{

using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;

[System.Serializable]
public class RuleClosure8 : ClosureAtom
{
	/// <summary>
	/// The ids used are 0 (GetExpType), 1 (Myself), 2 (Clone) and 3 (TostringName), as assigned in
	/// RelationType2.
	/// </summary>
	int closureid;
	public RuleClosure8(int cid,Environment env,Globals globals) : base(env) { closureid=cid; }
	/// <summary>
	/// These are the branch bodies reached from GetExpTypeBody. Label 777 reads TypeKeyword. Label
	/// 778 stores the result of CalcType into TypeKeyword.
	/// </summary>
	public override Flowable ifmethod(int label, Environment env, Globals globals){
		switch(label){
			case 777:
			return env.lookupVariable(KnownSymbols.TypeKeyword);
			case 778:
			return env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.CalcType).apply(Compound.nil, null, globals));
			default:
			return null;
		}
	}

	/// <summary>
	/// Passes StringAppend a list of seven parts. Two of them are TostringStar applied to LeftSide
	/// and to RightSide, with operator tokens around them.
	/// </summary>
	public Flowable TostringBody(Environment env, Globals globals){
	return env.lookupVariable(KnownSymbols.StringAppend).apply(((Sexp)OperatorTokens.OpenParenSpaced).crossCons(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil), null, globals).crossCons(((Sexp)OperatorTokens.LessThanOp).crossCons(((Sexp)OperatorTokens.SpaceText).crossCons(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil), null, globals).crossCons(((Sexp)OperatorTokens.EmptyString).crossCons(((Sexp)OperatorTokens.CloseParenSpaced).crossCons(Compound.nil))))))), null, globals);}
public Flowable CloneBody(Environment env, Globals globals){
return env.lookupVariable(KnownSymbols.TSelf);}
public Flowable MyselfMatch(Compound exp, Environment env, Globals globals){
Frame frame0 = PairFrame.nil;
// Accepts only a list of exactly one element. For example, (x) binds Me to x, while () or (x y)
// gives the empty stream.
if(!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil)){
frame0 = frame0.addBinding(new Binding(KnownSymbols.Me,exp.car));
return frame0;}

return KStream.theEmptyStream;}
public Flowable MyselfBody(Environment env, Globals globals){
return env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me));
}
/// <summary>
/// The result of NullQuestion on TypeKeyword is passed to ifinternalfunction, which chooses between
/// labels 778 and 777 in ifmethod.
/// </summary>
public Flowable GetExpTypeBody(Environment env, Globals globals){
return env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.TypeKeyword).crossCons(Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(778, 777, this, env, globals));
}

/// <summary>
/// Ids 0, 2 and 3 accept only an empty argument list. Id 1 uses MyselfMatch to accept one argument.
/// </summary>
public override Flowable apply(Compound args, Flowable exp, Globals globals){
Flowable resp = null;
Flowable frame0 = null;
switch(closureid){
	case 3:
		if(Compound.nil.Equals(args)){
		frame0 = PairFrame.nil;
		resp = TostringBody(env.adjoin((Frame)frame0.getHead()),globals);}
		else {
			 frame0 = KStream.theEmptyStream;
		}
	break;
	case 2:
		if(Compound.nil.Equals(args)){
		frame0 = PairFrame.nil;
		resp = CloneBody(env.adjoin((Frame)frame0.getHead()),globals);}
		else {
			 frame0 = KStream.theEmptyStream;
		}
	break;
	case 1:
	frame0 = MyselfMatch(args,env,globals);
	if(frame0!=KStream.theEmptyStream) resp = MyselfBody(env.adjoin((Frame)frame0.getHead()),globals);
	break;
	case 0:
		if(Compound.nil.Equals(args)){
		frame0 = PairFrame.nil;
		resp = GetExpTypeBody(env.adjoin((Frame)frame0.getHead()),globals);}
		else {
			 frame0 = KStream.theEmptyStream;
		}
	break;
}
// If the arguments do not match, the result depends on exp. CallXOperator gives the empty stream,
// any other symbol is returned as it is, and anything else throws OutOfTheLanguageException.
if(frame0 == KStream.theEmptyStream){
if(exp==KnownSymbols.CallXOperator) resp = KStream.theEmptyStream;
else if(exp is SymbolAtom) resp = exp;
else throw new OutOfTheLanguageException(exp);}
return resp;
}}}
