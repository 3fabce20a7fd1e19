/*
 * Rewrites declaration forms for a typer and supplies small list-rewriting helpers, all in one
 * closure class whose closure id picks the pattern and body that apply uses. Each apply case runs
 * a hand-built matcher over its arguments, which yields a stream of binding frames, then extends
 * the captured environment with a frame and evaluates a body built from environment lookups.
 * Matching steps resume through call, where numbered continuations carry saved state. Conditional
 * bodies resume through ifmethod, whose numbered cases are the branch expressions handed to
 * ifinternalfunction objects. Id 0 rebuilds a form around one declaration, adding log messages and
 * a corrected declaration; id 2 installs helpers, including ids 3 to 5 under RemoveVirtual, and
 * dispatches on a correction keyword; id 1 maps a type form to a result.
 */
using Zenletia.Kablok.Runtime.minikanren.state;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.gsexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
namespace PHPTyper{
/// <summary>
/// The attribute lets instances, together with their closureid, go through .NET serialization.
/// </summary>
[System.Serializable]
public class EvaluatorClosure : ClosureAtom
{
	/// <summary>
	/// Evaluates the branch expression chosen by label in the given environment. Every
	/// ifinternalfunction built in this class names two of these labels, one per branch. Cases that
	/// are plain Globals.TRUE or Globals.FALSE act as the constant arms of negations and of and/or
	/// chains. A label outside the switch returns null.
	/// </summary>
	public override Flowable ifmethod (int label, Environment env, Globals globals)
	{
		Flowable res = null;
		switch(label)
		{
		// Array-form rebuild: DimListMarker over Modifiers, followed by one DimArrayMarker form
		// holding IsRenames, IsNew, NewType, DeclName and ArraySize. When this arm runs for a
		// Dim-form declaration, IsNew and ArraySize exist only because DefineAndOrForms bound them
		// to empty segments earlier in EvaluateDefinitions.
		case 1259:
			res = env.lookupVariable(TyperSymbols.DimListMarker).apply(env.lookupVariable(TyperSymbols.Modifiers).crossAppend(env.lookupVariable(TyperSymbols.DimArrayMarker).apply(env.lookupVariable(TyperSymbols.IsRenames).crossAppend(env.lookupVariable(TyperSymbols.IsNew).crossAppend(env.lookupVariable(TyperSymbols.NewType).crossCons(env.lookupVariable(TyperSymbols.DeclName).crossCons(env.lookupVariable(TyperSymbols.ArraySize).crossAppend(Compound.nil))))), null, globals).crossCons(Compound.nil)), null, globals);
			break;
		// IsLastTypeInstance picks between the DimNewMarker rebuild (1254) and the plain DimMarker
		// rebuild (1253).
		case 1260:
			res = env.lookupVariable(TyperSymbols.IsLastTypeInstance).flatmap(new ifinternalfunction(1254, 1253, this, env, globals));
			break;
		case 1257:
			res = Globals.FALSE;
			break;
		// Together with 1257, 1255 and 1256, this gives the CorrectedDecl test: a Dim-form
		// declaration whose last type is not an array.
		case 1258:
			res = env.lookupVariable(TyperSymbols.IsLastTypeArray).flatmap(new ifinternalfunction(1256, 1255, this, env, globals));
			break;
		case 1255:
			res = Globals.TRUE;
			break;
		case 1256:
			res = Globals.FALSE;
			break;
		// Plain Dim rebuild. It keeps IsRenames and inserts a WithEventsMarker form only when
		// IsWithEvents holds (1252 against the empty segment of 1251), then adds NewType and
		// DeclName. The source's OrigType is replaced by NewType.
		case 1253:
			res = env.lookupVariable(TyperSymbols.DimListMarker).apply(env.lookupVariable(TyperSymbols.Modifiers).crossAppend(env.lookupVariable(TyperSymbols.DimMarker).apply(env.lookupVariable(TyperSymbols.IsRenames).crossAppend(env.lookupVariable(TyperSymbols.IsWithEvents).flatmap(new ifinternalfunction(1252, 1251, this, env, globals)).crossAppend(env.lookupVariable(TyperSymbols.NewType).crossCons(env.lookupVariable(TyperSymbols.DeclName).crossCons(Compound.nil)))), null, globals).crossCons(Compound.nil)), null, globals);
			break;
		// The DimNewMarker rebuild has no WithEvents part; only IsRenames, NewType and DeclName
		// follow the marker.
		case 1254:
			res = env.lookupVariable(TyperSymbols.DimListMarker).apply(env.lookupVariable(TyperSymbols.Modifiers).crossAppend(env.lookupVariable(TyperSymbols.DimNewMarker).apply(env.lookupVariable(TyperSymbols.IsRenames).crossAppend(env.lookupVariable(TyperSymbols.NewType).crossCons(env.lookupVariable(TyperSymbols.DeclName).crossCons(Compound.nil))), null, globals).crossCons(Compound.nil)), null, globals);
			break;
		case 1251:
			res = env.lookupVariable(TyperSymbols.Segment).apply(Compound.nil, null, globals) ;
			break;
		case 1252:
			res = env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.WithEventsMarker).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals);
			break;
		case 1249:
			res = env.lookupVariable(TyperSymbols.Segment).apply(Compound.nil, null, globals);
			break;
		// Gathers the declarations that stood before (PrevDim) and after (RestDim) the matched one
		// into their own DimListMarker form with the same Modifiers, so they are emitted after the
		// corrected declaration.
		case 1250:
			res = env.lookupVariable(TyperSymbols.DimListMarker).apply(env.lookupVariable(TyperSymbols.Modifiers).crossAppend(env.lookupVariable(TyperSymbols.PrevDim).crossAppend(env.lookupVariable(TyperSymbols.RestDim).crossAppend(Compound.nil))), null, globals);
			break;
		case 1247:
			res = Globals.TRUE;
			break;
		case 1248:
			res = Globals.FALSE;
			break;
		case 1245:
			res = Globals.TRUE;
			break;
		case 1246:
			res = Globals.FALSE;
			break;
		case 1243:
			res = env.lookupVariable(TyperSymbols.Segment).apply(Compound.nil, null, globals);
			break;
		// Logs the scalar-to-array message for DeclName through LogEwi, wrapped in a one-item
		// segment so AppendSegment can join it to Msgs. 1243 is the empty alternative.
		case 1244:
			res = env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.LogEwi).apply(env.lookupVariable(TyperSymbols.ScalarToArray).crossCons(env.lookupVariable(TyperSymbols.DeclName).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals);
			break;
		case 1241:
			res = Globals.FALSE;
			break;
		// Together with 1240, 1238 and 1237, this holds when the declaration's last type is an
		// array and IsProcessingSkeleton is false.
		case 1242:
			res = env.lookupVariable(TyperSymbols.IsLastTypeArray).flatmap(new ifinternalfunction(1240, 1239, this, env, globals));
			break;
		case 1239:
			res = Globals.FALSE;
			break;
		case 1240:
			res = env.lookupVariable(TyperSymbols.IsProcessingSkeleton).flatmap(new ifinternalfunction(1238, 1237, this, env, globals));
			break;
		case 1237:
			res = Globals.TRUE;
			break;
		case 1238:
			res = Globals.FALSE;
			break;
		case 1235:
			res = env.lookupVariable(TyperSymbols.Segment).apply(Compound.nil, null, globals);
			break;
		// Type-mismatch message passed to LogEwi: VarKeyword, DeclName, the declared type as a
		// string and NewType as a string. The declared type is DeclType when HasType holds,
		// otherwise the VariantMarker form (1216/1215). The result is wrapped as a one-item
		// segment.
		case 1236:
			res = env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.LogEwi).apply(env.lookupVariable(TyperSymbols.VarKeyword).crossCons(env.lookupVariable(TyperSymbols.DeclName).crossCons(env.lookupVariable(TyperSymbols.GetStr).apply(env.lookupVariable(TyperSymbols.HasType).flatmap(new ifinternalfunction(1216, 1215, this, env, globals)).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(TyperSymbols.GetStr).apply(env.lookupVariable(TyperSymbols.NewType).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)))), null, globals).crossCons(Compound.nil), null, globals);
			break;
		case 1233:
			res = Globals.FALSE;
			break;
		// IsTrueTest is true when NewType is an argument-free VariantMarker or ObjectMarker form,
		// and 1228/1227 negate it. No mismatch message is therefore logged for those two targets;
		// otherwise 1230 computes the mismatch test.
		case 1234:
			res = IsTrueTest(env,globals).flatmap(new ifinternalfunction(1228, 1227, this, env, globals)).flatmap(new ifinternalfunction(1230, 1229, this, env, globals));
			break;
		case 1231:
			res = Globals.TRUE;
			break;
		case 1232:
			res = Globals.FALSE;
			break;
		case 1229:
			res = Globals.FALSE;
			break;
		// First arm of an or: HasType holds and NewType differs from DeclType (1226).
		// GenericInternalFunction label 1 hands the result to ReduceFalseBranch, which evaluates
		// the second arm only when this arm gave FALSE.
		case 1230:
			res = env.lookupVariable(TyperSymbols.HasType).flatmap(new ifinternalfunction(1226, 1225, this, env, globals)).flatmap(new GenericInternalFunction(this, 1, new object[] { env, globals }));
			break;
		case 1227:
			res = Globals.TRUE;
			break;
		case 1228:
			res = Globals.FALSE;
			break;
		case 1225:
			res = Globals.FALSE;
			break;
		// IsEqual compares NewType with DeclType; 1224/1223 turn equality into FALSE and
		// inequality into TRUE.
		case 1226:
			res = env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.NewType).crossCons(env.lookupVariable(TyperSymbols.DeclType).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1224, 1223, this, env, globals));
			break;
		case 1223:
			res = Globals.TRUE;
			break;
		case 1224:
			res = Globals.FALSE;
			break;
		case 1221:
			res = Globals.FALSE;
			break;
		// Second arm, used when there is no declared type: a mismatch exists unless NewType equals
		// the form that VariantMarker returns for no arguments.
		case 1222:
			res = env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.NewType).crossCons(env.lookupVariable(TyperSymbols.VariantMarker).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1218, 1217, this, env, globals));
			break;
		case 1219:
			res = Globals.TRUE;
			break;
		case 1220:
			res = Globals.FALSE;
			break;
		case 1217:
			res = Globals.TRUE;
			break;
		case 1218:
			res = Globals.FALSE;
			break;
		// Used as the declared type in the message when HasType is false.
		case 1215:
			res = env.lookupVariable(TyperSymbols.VariantMarker).apply(Compound.nil, null, globals);
			break;
		case 1216:
			res = env.lookupVariable(TyperSymbols.DeclType);
			break;
		case 1213:
			res = Globals.TRUE;
			break;
		// Reached for a Dim-form declaration whose last type is an array. DefineAndOrForms
		// supplies IsNew and ArraySize, which only the array form's matcher binds.
		case 1214:
			res = DefineAndOrForms(env,globals);
			break;
		case 1211:
			res = Globals.FALSE;
			break;
		case 1212:
			res = env.lookupVariable(TyperSymbols.IsDimDecl);
			break;
		// In the array form IsType is a run of type items, so the declared type is its first
		// element. In the Dim form (1210) it is the item bound as OrigType by MatchPairSymbol.
		case 1209:
			res = env.lookupVariable(TyperSymbols.SegmentFirst).apply(env.lookupVariable(TyperSymbols.IsType).crossCons(Compound.nil), null, globals);
			break;
		case 1210:
			res = env.lookupVariable(TyperSymbols.OrigType);
			break;
		// In the array form, HasType is true when the IsType run is non-empty; 1206/1205 negate
		// the emptiness test. 1208 takes the Dim form's IsType directly, because MatchPairTailB
		// already made it the TRUE/FALSE flag.
		case 1207:
			res = env.lookupVariable(TyperSymbols.IsEmptySegment).apply(env.lookupVariable(TyperSymbols.IsType).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1206, 1205, this, env, globals));
			break;
		case 1208:
			res = env.lookupVariable(TyperSymbols.IsType);
			break;
		case 1205:
			res = Globals.TRUE;
			break;
		case 1206:
			res = Globals.FALSE;
			break;
		}
		return res;
	}

	/// <summary>
	/// Hands env to ClosureAtom; the bodies and call cases 20, 21, 24 and 25 extend that captured
	/// env. cid picks the apply case.
	/// </summary>
	public EvaluatorClosure(int cid, Environment env, Globals globals):base(env)
	{
		closureid = cid;
	}
	/// <summary>
	/// Selects pattern and body in apply: 0 is the declaration rewrite, 1 the type mapping, 2
	/// helper installation and dispatch, and 3 to 5 the RemoveVirtual cases.
	/// </summary>
	private int closureid = 0;
	/// <summary>
	/// Matches args with the matcher for closureid. On success it evaluates the body in env plus
	/// the first frame. When exp is CallXOperator, it instead flatmaps the body over every frame
	/// through call labels 20, 21, 24 or 25; ids 1 and 3 always take the first frame. With no
	/// match, CallXOperator gets the empty stream, a SymbolAtom exp comes back unchanged, and
	/// anything else raises OutOfTheLanguageException. An id outside 0 to 5 leaves res null and
	/// returns null.
	/// </summary>
	public override Flowable apply(Compound args, Flowable exp, Globals globals)
	{
		Flowable res = null;
		Flowable frames = null;
switch(closureid)
{
case 5:
frames = MatchSingleOperand(args,env,globals);
if (frames != KStream.theEmptyStream)
	if (exp != TyperSymbols.CallXOperator)
		res = BuildSegmentResult(env.adjoin(((Frame)frames.getHead())), globals);
	else
		res = frames.flatmap(new GenericInternalFunction(this, 24, new object[] { globals }));
break;
case 4:
frames = MatchSingleSegmentOperand(args,env,globals);
if (frames != KStream.theEmptyStream)
	if (exp != TyperSymbols.CallXOperator)
		res = BuildLeadingResult(env.adjoin(((Frame)frames.getHead())), globals);
	else
		res = frames.flatmap(new GenericInternalFunction(this, 21, new object[] { globals }));
break;
case 3:
frames = MatchEmptySegmentOperand(args,env,globals);
if (frames != KStream.theEmptyStream)
	res = EmptyResult(env.adjoin(((Frame)frames.getHead())), globals);
break;
case 2:
frames = MatchHeadBinding(args,env,globals);
if (frames != KStream.theEmptyStream)
	if (exp != TyperSymbols.CallXOperator)
		res = InstallCoreDefinitions(env.adjoin(((Frame)frames.getHead())), globals);
	else
		res = frames.flatmap(new GenericInternalFunction(this, 25, new object[] { globals }));
break;
case 1:
frames = MatchSingleBindingOperand(args,env,globals);
if (frames != KStream.theEmptyStream)
	res = EvaluateBodyPlain(env.adjoin(((Frame)frames.getHead())), globals);
break;
case 0:
frames = MatchHeadSequence(args,env,globals);
if (frames != KStream.theEmptyStream)
	if (exp != TyperSymbols.CallXOperator)
		res = EvaluateDefinitions(env.adjoin(((Frame)frames.getHead())), globals);
	else
		res = frames.flatmap(new GenericInternalFunction(this, 20, new object[] { globals }));
break;
}
// Failure is recognised by reference to the shared KStream.theEmptyStream, so every matcher must
// report no match by returning that exact instance.
if (frames == KStream.theEmptyStream)
	if (exp == TyperSymbols.CallXOperator)
		res = KStream.theEmptyStream;
	else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
		res = exp;
	else
		throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
return res;
}
	/// <summary>
	/// Body of closure 0, run in an environment holding the bindings from MatchHeadSequence. It
	/// defines derived variables in dependency order: IsDimDecl before HasType and DeclType,
	/// NewType before the messages, IsNew and ArraySize before CorrectedDecl. Each stream is forced
	/// at once so later lookups see settled values. Finally FAtom is applied to Prev, the messages,
	/// the corrected declaration, the leftover declarations and Rest.
	/// </summary>
	public Flowable EvaluateDefinitions (Environment env, Globals globals)
	{
		// IsDimDecl is TRUE for a DimMarker form and FALSE for a DimArrayMarker form, the only two
		// shapes MatchExpressionHead accepts as Decl.
		env.defineVariable(TyperSymbols.IsDimDecl, IsSelfEvaluating(env,globals)).forceAllSolutions();
		env.defineVariable(TyperSymbols.HasType, env.lookupVariable(TyperSymbols.IsDimDecl).flatmap(new ifinternalfunction(1208, 1207, this, env, globals))).forceAllSolutions();
		env.defineVariable(TyperSymbols.DeclType, env.lookupVariable(TyperSymbols.IsDimDecl).flatmap(new ifinternalfunction(1210, 1209, this, env, globals))).forceAllSolutions();
		// DeclName is the name bound as VAtom by MatchConditionBody. MatchPairOperands or
		// MatchSequenceGuardEnd has already required the declaration to carry this same name.
		env.defineVariable(TyperSymbols.DeclName, env.lookupVariable(TyperSymbols.VAtom)).forceAllSolutions();
		env.defineVariable(TyperSymbols.NewType, env.lookupVariable(TyperSymbols.GetAstType).apply(env.lookupVariable(TyperSymbols.TAtom).crossCons(Compound.nil), null, globals)).forceAllSolutions();
		// The resulting value is discarded. The step matters only for the definitions
		// DefineAndOrForms makes when a Dim-form declaration's last type is an array.
		env.lookupVariable(TyperSymbols.IsLastTypeArray).flatmap(new ifinternalfunction(1212, 1211, this, env, globals)).flatmap(new ifinternalfunction(1214, 1213, this, env, globals)).forceAllSolutions();
		// Msgs starts as an empty segment. Each following step rebinds it with setVariable to
		// AppendSegment of a new one-item or empty segment and the current Msgs.
		env.defineVariable(TyperSymbols.Msgs, env.lookupVariable(TyperSymbols.Segment).apply(Compound.nil, null, globals)).forceAllSolutions();
		// A mismatch message is logged when all of these hold: not processing a skeleton, NewType
		// is not an argument-free VariantMarker or ObjectMarker form, and the types differ. The
		// comparison is declared type against NewType when HasType holds, otherwise NewType
		// against the VariantMarker form.
		env.setVariable(TyperSymbols.Msgs, env.lookupVariable(TyperSymbols.AppendSegment).apply(env.lookupVariable(TyperSymbols.IsProcessingSkeleton).flatmap(new ifinternalfunction(1232, 1231, this, env, globals)).flatmap(new ifinternalfunction(1234, 1233, this, env, globals)).flatmap(new ifinternalfunction(1236, 1235, this, env, globals)).crossCons(env.lookupVariable(TyperSymbols.Msgs).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
		// A scalar-to-array message is logged for a Dim-form declaration whose last type is an
		// array, outside skeleton processing.
		env.setVariable(TyperSymbols.Msgs, env.lookupVariable(TyperSymbols.AppendSegment).apply(env.lookupVariable(TyperSymbols.IsDimDecl).flatmap(new ifinternalfunction(1242, 1241, this, env, globals)).flatmap(new ifinternalfunction(1244, 1243, this, env, globals)).crossCons(env.lookupVariable(TyperSymbols.Msgs).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
		// RestDims is a new DimListMarker form when PrevDim or RestDim is non-empty, else an empty
		// segment. Labels 4 and 3 short-circuit the or, so the RestDim test runs only when the
		// PrevDim test gave FALSE. Example: with declarations a, b and c in one list and b
		// matched, PrevDim is a and RestDim is c, giving a DimList of a and c.
		env.defineVariable(TyperSymbols.RestDims, env.lookupVariable(TyperSymbols.IsEmptySegment).apply(env.lookupVariable(TyperSymbols.PrevDim).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1248, 1247, this, env, globals)).flatmap(new GenericInternalFunction(this, 4, new object[] { env, globals })).flatmap(new ifinternalfunction(1250, 1249, this, env, globals))).forceAllSolutions();
		// CorrectedDecl uses the Dim or DimNew rebuild for a Dim-form declaration whose last type
		// is not an array, and the array rebuild in every other case.
		env.defineVariable(TyperSymbols.CorrectedDecl, env.lookupVariable(TyperSymbols.IsDimDecl).flatmap(new ifinternalfunction(1258, 1257, this, env, globals)).flatmap(new ifinternalfunction(1260, 1259, this, env, globals))).forceAllSolutions();
		// The matched DimList element itself is not reused. Its place holds the messages, the
		// corrected declaration as a single element and RestDims. The elements around it come from
		// Prev and Rest.
		return env.lookupVariable(TyperSymbols.FAtom).apply(env.lookupVariable(TyperSymbols.Prev).crossAppend(env.lookupVariable(TyperSymbols.Msgs).crossAppend(env.lookupVariable(TyperSymbols.CorrectedDecl).crossCons(env.lookupVariable(TyperSymbols.RestDims).crossAppend(env.lookupVariable(TyperSymbols.Rest).crossAppend(Compound.nil))))), null, globals);
	}

	/// <summary>
	/// Continuation 4, the second step of the or in RestDims. If the first arm gave FALSE, it tests
	/// whether RestDim is non-empty and passes that result through ReduceConstant; any other
	/// constant is returned unchanged. A symbolic value cannot be decided and raises
	/// UnknownErrorException.
	/// </summary>
	public Flowable ReduceFalseCondition (Sexp arg, Environment env, Globals globals)
	{
		if (arg.symbolicP())
			throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
		if (arg == Globals.FALSE)
			return env.lookupVariable(TyperSymbols.IsEmptySegment).apply(env.lookupVariable(TyperSymbols.RestDim).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1246, 1245, this, env, globals)).flatmap(new GenericInternalFunction(this, 3, new object[] { env, globals }));
		else
			return arg;
	}

	/// <summary>
	/// Continuation 3, the last step of that or. FALSE stays FALSE and any other constant passes
	/// through, so a symbolic result of the RestDim test still raises here.
	/// </summary>
	public Flowable ReduceConstant (Sexp arg, Environment env, Globals globals)
	{
		if (arg.symbolicP())
			throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
		if (arg == Globals.FALSE)
			return Globals.FALSE;
		else
			return arg;
	}

	/// <summary>
	/// Looks only at the head of NewType's stream and returns TRUE when it is an argument-free
	/// VariantMarker or ObjectMarker form. The frame found is discarded.
	/// </summary>
	public Flowable IsTrueTest (Environment env, Globals globals)
	{
		Sexp head = env.lookupVariable(TyperSymbols.NewType).getHead();
		Frame cframe = PairFrame.nil;
		if (MatchTrueBranch(head, cframe, env, globals) != KStream.theEmptyStream)
			return Globals.TRUE;
		return Globals.FALSE;
	}

	/// <summary>
	/// Tries the VariantMarker shape first. The ObjectMarker shape is interleaved as a promise that
	/// call label 2 runs when the stream is forced past the first result.
	/// </summary>
	public Flowable MatchTrueBranch (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		Frame start = cframe;
		Flowable matched = MatchFalseBranch(exp,cframe,env,globals);
		return matched.interleave(new GenericPromise(this, 2, new object[] { exp, start, env, globals }));
	}

	public Flowable MatchTrueBranchB (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		return MatchTrueBranchC(exp,cframe,env,globals);
	}

	public Flowable MatchTrueBranchC (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		// wfeFunctorCheckExpression returns null unless exp is a form headed by the given symbol;
		// the cdr of what it returns is the argument list. This check accepts only an ObjectMarker
		// form with no arguments and binds nothing.
		if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ObjectMarker)) != null)
			return MatchTrueBranchEnd(((Compound)exp).cdr,cframe,env,globals);
		else
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}

	public Flowable MatchTrueBranchEnd (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp == Compound.nil)
			return cframe;
		else
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}

	/// <summary>
	/// Same check as MatchTrueBranchC, but for an argument-free VariantMarker form.
	/// </summary>
	public Flowable MatchFalseBranch (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.VariantMarker)) != null)
			return MatchFalseBranchEnd(((Compound)exp).cdr,cframe,env,globals);
		else
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}

	public Flowable MatchFalseBranchEnd (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp == Compound.nil)
			return cframe;
		else
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}

	/// <summary>
	/// Continuation 1, the or in the mismatch test. If the HasType arm gave FALSE, it evaluates the
	/// other arm (HasType false and NewType unequal to the VariantMarker form) and finishes with
	/// ReduceTrueBranch. A true constant returns unchanged; a symbolic value raises
	/// UnknownErrorException.
	/// </summary>
	public Flowable ReduceFalseBranch (Sexp arg, Environment env, Globals globals)
	{
		if (arg.symbolicP())
			throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
		if (arg == Globals.FALSE)
			return env.lookupVariable(TyperSymbols.HasType).flatmap(new ifinternalfunction(1220, 1219, this, env, globals)).flatmap(new ifinternalfunction(1222, 1221, this, env, globals)).flatmap(new GenericInternalFunction(this, 0, new object[] { env, globals }));
		else
			return arg;
	}

	/// <summary>
	/// Continuation 0: rejects symbolic values, keeps FALSE as FALSE, and returns any other
	/// constant unchanged.
	/// </summary>
	public Flowable ReduceTrueBranch (Sexp arg, Environment env, Globals globals)
	{
		if (arg.symbolicP())
			throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
		if (arg == Globals.FALSE)
			return Globals.FALSE;
		else
			return arg;
	}

	/// <summary>
	/// Binds IsNew and ArraySize to empty segments so the array rebuild in ifmethod case 1259 can
	/// run for a Dim-form declaration, whose matcher binds neither. The second definition's stream
	/// is returned unforced, and the caller forces it.
	/// </summary>
	public Flowable DefineAndOrForms (Environment env, Globals globals)
	{
		env.defineVariable(TyperSymbols.IsNew, env.lookupVariable(TyperSymbols.Segment).apply(Compound.nil, null, globals)).forceAllSolutions();
		return env.defineVariable(TyperSymbols.ArraySize, env.lookupVariable(TyperSymbols.Segment).apply(Compound.nil, null, globals));
	}

	/// <summary>
	/// Tests the head of Decl against a DimMarker form with any arguments and returns TRUE or
	/// FALSE. The SAtom binding made during the match is discarded.
	/// </summary>
	public Flowable IsSelfEvaluating (Environment env, Globals globals)
	{
		Sexp head = env.lookupVariable(TyperSymbols.Decl).getHead();
		Frame cframe = PairFrame.nil;
		if (MatchSelfEvaluating(head, cframe, env, globals) != KStream.theEmptyStream)
			return Globals.TRUE;
		return Globals.FALSE;
	}

	public Flowable MatchSelfEvaluating (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.DimMarker)) != null)
			return MatchSelfEvaluatingEnd(((Compound)exp).cdr,cframe,env,globals);
		else
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}

	public Flowable MatchSelfEvaluatingEnd (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		return BindSelfEvaluatingFrame(exp, exp, cframe, env, globals);
	}

	public Flowable BindSelfEvaluatingFrame (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		cframe = cframe.addBinding(new Binding(TyperSymbols.SAtom, new SegmentAtom( exp, Compound.nil)));
		return cframe;
	}

	/// <summary>
	/// Matcher for closure 2: needs at least one argument. The first becomes TipoCorreccion and all
	/// the rest, possibly none, form the Params segment; empty args fail.
	/// </summary>
	public Flowable MatchHeadBinding (Compound exp, Environment env, Globals globals)
	{
		Frame cframe = PairFrame.nil;
		if (exp == Compound.nil)
			return KStream.theEmptyStream;
		cframe = cframe.addBinding(new Binding(TyperSymbols.TipoCorreccion, exp.car));
		exp = exp.cdr;
		return BindRestSegment(exp, exp, cframe, env, globals);
	}

	public Flowable BindRestSegment (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		return cframe.addBinding(new Binding(TyperSymbols.Params, new SegmentAtom(exp, Compound.nil)));
	}

	/// <summary>
	/// Body of closure 2. It defines VAtom from VAtomName through StringToSegment and installs
	/// closures 3, 4 and 5 under RemoveVirtual. It then computes ParamsV as RemoveVirtual applied
	/// to Params and hands over to DispatchExpansion, which reads ParamsV and TipoCorreccion.
	/// </summary>
	public Flowable InstallCoreDefinitions (Environment env, Globals globals)
	{
		Flowable toSegment = env.lookupVariable(TyperSymbols.StringToSegment);
		// The one-element argument list is built on first use and cached in a static field, so
		// later calls reuse the same Compound.
		if (CachedConstants.VAtomNameArgs == null)
			CachedConstants.VAtomNameArgs = new Compound(CachedConstants.VAtomName, Compound.nil);
		env.defineVariable(TyperSymbols.VAtom, toSegment.apply(CachedConstants.VAtomNameArgs, null, globals)).forceAllSolutions();
		// These closures capture this env, so their bodies can look up RemoveVirtual itself.
		// BuildSegmentResult and BuildLeadingResult use it to recurse on the rest of a segment.
		env.defineVariable(TyperSymbols.RemoveVirtual, new EvaluatorClosure(3, env, globals)).forceAllSolutions();
		env.defineVariable(TyperSymbols.RemoveVirtual, new EvaluatorClosure(4, env, globals)).forceAllSolutions();
		env.defineVariable(TyperSymbols.RemoveVirtual, new EvaluatorClosure(5, env, globals)).forceAllSolutions();
		env.defineVariable(TyperSymbols.ParamsV, env.lookupVariable(TyperSymbols.RemoveVirtual).apply(env.lookupVariable(TyperSymbols.Params).crossCons(Compound.nil), null, globals)).forceAllSolutions();
		return DispatchExpansion(env, globals);
	}

	/// <summary>
	/// Compares TipoCorreccion's head with VarCorrectionKeyword, SubargCorrectionKeyword,
	/// SubretCorrectionKeyword and ScalarToArrayKeyword, in that order. The first match chooses the
	/// log key passed to LogmGetNum. With no match, it returns RemMarker applied to the cached
	/// RemMarkerText argument.
	/// </summary>
	public Flowable DispatchExpansion (Environment env, Globals globals)
	{
		Sexp correction = env.lookupVariable(TyperSymbols.TipoCorreccion).getHead();
		Flowable matched = null;
		SymbolAtom logKey = null;
		if ((matched = MatchLiteralKeywordA(correction, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
			logKey = TyperSymbols.LogmVarCorrection;
		else if ((matched = MatchLiteralKeywordD(correction, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
			logKey = TyperSymbols.LogmSubargCorrection;
		else if ((matched = MatchLiteralKeywordC(correction, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
			logKey = TyperSymbols.LogmSubretCorrection;
		else if ((matched = MatchLiteralKeywordB(correction, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
			logKey = TyperSymbols.LogmScalarToArray;
		else
		{
			matched = PairFrame.nil;
			env = env.adjoin((Frame)matched.getHead());
			Flowable remMarker = env.lookupVariable(TyperSymbols.RemMarker);
			if (CachedConstants.RemMarkerArgs == null)
				CachedConstants.RemMarkerArgs = new Compound(CachedConstants.RemMarkerText, Compound.nil);
			return remMarker.apply(CachedConstants.RemMarkerArgs, null, globals);
		}
		env = env.adjoin((Frame)matched.getHead());
		// Example: if ParamsV holds a and b and VarCorrectionKeyword matched, RemTyperMarker
		// receives the number for LogmVarCorrection followed by a and b.
		return env.lookupVariable(TyperSymbols.RemTyperMarker).apply(env.lookupVariable(TyperSymbols.LogmGetNum).apply(env.lookupVariable(logKey).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(TyperSymbols.ParamsV).crossAppend(Compound.nil)), null, globals);
	}

	/// <summary>
	/// Succeeds with the frame unchanged when expr is equalp to ScalarToArrayKeyword. The A, C and
	/// D variants differ only in the keyword they test.
	/// </summary>
	public Flowable MatchLiteralKeywordB (Sexp expr, Frame cframe, Environment env, Globals globals)
	{
		if (!expr.equalp(CachedConstants.ScalarToArrayKeyword))
			return KStream.theEmptyStream;
		return cframe;
	}

	public Flowable MatchLiteralKeywordC (Sexp expr, Frame cframe, Environment env, Globals globals)
	{
		if (!expr.equalp(CachedConstants.SubretCorrectionKeyword))
			return KStream.theEmptyStream;
		return cframe;
	}

	public Flowable MatchLiteralKeywordD (Sexp expr, Frame cframe, Environment env, Globals globals)
	{
		if (!expr.equalp(CachedConstants.SubargCorrectionKeyword))
			return KStream.theEmptyStream;
		return cframe;
	}

	public Flowable MatchLiteralKeywordA (Sexp expr, Frame cframe, Environment env, Globals globals)
	{
		if (!expr.equalp(CachedConstants.VarCorrectionKeyword))
			return KStream.theEmptyStream;
		return cframe;
	}

	/// <summary>
	/// Matcher for closure 5: needs exactly one argument, a SegmentAtom whose first item is a
	/// StringAtom containing SegmentMarker. VAtom and RAtom take the characters before and after
	/// one marker, and Rest takes the segment's remaining items.
	/// </summary>
	public Flowable MatchSingleOperand (Compound exp, Environment env, Globals globals)
	{
		Frame cframe = PairFrame.nil;
		if (exp != Compound.nil && exp.cdr == Compound.nil)
			return MatchSegmentOperand(exp.car, cframe, env, globals);
		return KStream.theEmptyStream;
	}

	public Flowable MatchSegmentOperand (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp is SegmentAtom)
			return MatchOperandSequence(((SegmentAtom)exp).segmentValue(), cframe, env, globals);
		return KStream.theEmptyStream;
	}

	/// <summary>
	/// An empty segment fails here; closure 3 handles that case.
	/// </summary>
	public Flowable MatchOperandSequence (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp == Compound.nil)
			return KStream.theEmptyStream;
		// For every frame the string match yields, continuation 23 binds the items after the
		// string as Rest.
		return MatchStringOperand(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 23, new object[] { exp.cdr, env, globals }));
	}

	public Flowable BindOperandSegment (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		return BindOperandFrame(exp, exp, cframe, env, globals);
	}

	public Flowable BindOperandFrame (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		return cframe.addBinding(new Binding(TyperSymbols.Rest, new SegmentAtom(exp, Compound.nil)));
	}

	public Flowable MatchStringOperand (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp is StringAtom)
			return MatchCharOperand(((StringAtom)exp).toCharList(), cframe, env, globals);
		return KStream.theEmptyStream;
	}

	public Flowable MatchCharOperand (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		return MatchSegmentChain(exp, exp, cframe, env, globals);
	}

	/// <summary>
	/// Grows VAtom from empty, one character per step, and stops at the first position where
	/// SegmentMarker follows. Later marker positions stay as a promise (label 22) that resumes from
	/// the next character. Example: with markers at indexes 2 and 4 of six characters, the first
	/// frame has VAtom as characters 0 to 1 and RAtom as 3 to 5. The promised frame has VAtom as 0
	/// to 3 and RAtom as 5. A string without the marker yields the empty stream.
	/// </summary>
	public Flowable MatchSegmentChain (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		Frame start = cframe;
		Flowable res = null;
		SegmentAtom segment = new SegmentAtom(iseg, exp);
		cframe = cframe.addBinding(new Binding(TyperSymbols.VAtom, segment));
		// The segment object is bound before the loop, and setEnd moves its end after each failed
		// position, so at each check the binding covers exactly the characters passed so far.
		for (; exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp))
			if ((res = MatchMarkerSkip(exp, cframe, env, globals)) != KStream.theEmptyStream)
				return res.interleave(new GenericPromise(this, 22, new object[] { exp, iseg, start, env, globals }));
		return MatchMarkerSkip(exp, cframe, env, globals);
	}

	/// <summary>
	/// Requires the current character to be equalp to SegmentMarker and binds RAtom to everything
	/// after it.
	/// </summary>
	public Flowable MatchMarkerSkip (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp == Compound.nil || !exp.car.equalp(CachedConstants.SegmentMarker))
			return KStream.theEmptyStream;
		exp = exp.cdr;
		return BindMarkerFrame(exp, exp, cframe, env, globals);
	}

	public Flowable BindMarkerFrame (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		return cframe.addBinding(new Binding(TyperSymbols.RAtom, new SegmentAtom(exp, Compound.nil)));
	}

	/// <summary>
	/// Body of closure 5. It replaces the string with StringSymbol applied to the characters after
	/// the marker and appends RemoveVirtual applied to Rest, so the rest of the segment is
	/// processed in turn. The characters before the marker are dropped.
	/// </summary>
	public Flowable BuildSegmentResult (Environment env, Globals globals)
	{
		return env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.StringSymbol).apply(env.lookupVariable(TyperSymbols.RAtom).crossAppend(Compound.nil), null, globals).crossCons(env.lookupVariable(TyperSymbols.RemoveVirtual).apply(env.lookupVariable(TyperSymbols.Rest).crossCons(Compound.nil), null, globals).crossAppend(Compound.nil)), null, globals);
	}

	/// <summary>
	/// Matcher for closure 4: needs exactly one argument, a non-empty SegmentAtom. XAtom is its
	/// first item and RAtom the rest.
	/// </summary>
	public Flowable MatchSingleSegmentOperand (Compound exp, Environment env, Globals globals)
	{
		Frame cframe = PairFrame.nil;
		if (exp != Compound.nil && exp.cdr == Compound.nil)
			return MatchSegmentOperandValue(exp.car, cframe, env, globals);
		return KStream.theEmptyStream;
	}

	public Flowable MatchSegmentOperandValue (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp is SegmentAtom)
			return MatchLeadingOperand(((SegmentAtom)exp).segmentValue(), cframe, env, globals);
		return KStream.theEmptyStream;
	}

	public Flowable MatchLeadingOperand (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp == Compound.nil)
			return KStream.theEmptyStream;
		cframe = cframe.addBinding(new Binding(TyperSymbols.XAtom, exp.car));
		exp = exp.cdr;
		return BindLeadingFrame(exp, exp, cframe, env, globals);
	}

	public Flowable BindLeadingFrame (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		return cframe.addBinding(new Binding(TyperSymbols.RAtom, new SegmentAtom(exp, Compound.nil)));
	}

	/// <summary>
	/// Keeps XAtom unchanged and recurses through RemoveVirtual on RAtom. Example: for a segment of
	/// items p and q, it yields p followed by the result for the segment holding q, whose own rest
	/// is the empty segment handled by closure 3.
	/// </summary>
	public Flowable BuildLeadingResult (Environment env, Globals globals)
	{
		return env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.XAtom).crossCons(env.lookupVariable(TyperSymbols.RemoveVirtual).apply(env.lookupVariable(TyperSymbols.RAtom).crossCons(Compound.nil), null, globals).crossAppend(Compound.nil)), null, globals);
	}

	/// <summary>
	/// Matcher for closure 3: needs exactly one argument, an empty SegmentAtom, and adds no
	/// bindings.
	/// </summary>
	public Flowable MatchEmptySegmentOperand (Compound exp, Environment env, Globals globals)
	{
		Frame cframe = PairFrame.nil;
		if (exp == Compound.nil || exp.cdr != Compound.nil)
			return KStream.theEmptyStream;
		// isEmpty separates this case from closure 4, which needs at least one item.
		if (!(exp.car is SegmentAtom) || !((SegmentAtom)exp.car).isEmpty())
			return KStream.theEmptyStream;
		return cframe;
	}

	/// <summary>
	/// Returns an empty segment, which ends the RemoveVirtual recursion.
	/// </summary>
	public Flowable EmptyResult (Environment env, Globals globals)
	{
		return env.lookupVariable(TyperSymbols.Segment).apply(Compound.nil, null, globals);
	}

	/// <summary>
	/// Matcher for closure 1: needs exactly one argument, bound as NewType. Zero, two or more
	/// arguments fail.
	/// </summary>
	public Flowable MatchSingleBindingOperand (Compound exp, Environment env, Globals globals)
	{
		Frame cframe = PairFrame.nil;
		if (exp != Compound.nil && exp.cdr == Compound.nil)
		{
			cframe = cframe.addBinding(new Binding(TyperSymbols.NewType, exp.car));
			return cframe;
		}
		return KStream.theEmptyStream;
	}

	public Flowable EvaluateBodyPlain (Environment env, Globals globals)
	{
		return EvaluateBody(env, globals);
	}

	/// <summary>
	/// An argument-free IntegerMarker form gives CachedConstants.IntegerResult and an argument-free
	/// LongMarker form gives LongResult, checked in that order. Any other value is evaluated with
	/// Eval in ParentEnv and passed to the_sexecuting with GetStrText, and that result is applied
	/// to no arguments.
	/// </summary>
	public Flowable EvaluateBody (Environment env, Globals globals)
	{
		Sexp head = env.lookupVariable(TyperSymbols.NewType).getHead();
		Frame cframe = PairFrame.nil;
		if (MatchFunctorHeadA(head, cframe, env, globals) != KStream.theEmptyStream)
			return CachedConstants.IntegerResult;
		if (MatchFunctorHead(head, cframe, env, globals) != KStream.theEmptyStream)
			return CachedConstants.LongResult;
		Flowable empty = PairFrame.nil;
		env = env.adjoin((Frame)empty.getHead());
		return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(TyperSymbols.GetStrText, env.lookupVariable(TyperSymbols.Eval).apply(env.lookupVariable(TyperSymbols.NewType).crossCons(env.lookupVariable(TyperSymbols.ParentEnv).crossCons(Compound.nil)), null, globals)).apply(Compound.nil, null, globals);
	}

	public Flowable MatchFunctorHead (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.LongMarker)) != null)
			return MatchEmptyRest(((Compound)exp).cdr, cframe, env, globals);
		return KStream.theEmptyStream;
	}

	public Flowable MatchEmptyRest (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp == Compound.nil)
			return cframe;
		return KStream.theEmptyStream;
	}

	public Flowable MatchFunctorHeadA (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.IntegerMarker)) != null)
			return MatchEmptyRestA(((Compound)exp).cdr, cframe, env, globals);
		return KStream.theEmptyStream;
	}

	public Flowable MatchEmptyRestA (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp == Compound.nil)
			return cframe;
		return KStream.theEmptyStream;
	}

	/// <summary>
	/// Matcher for closure 0. The first argument must be an EPair form with exactly two items,
	/// bound as VAtom and TAtom. Continuation 19 then requires exactly one more argument, a form
	/// whose head becomes FAtom and whose items are searched for a DimListMarker element declaring
	/// VAtom.
	/// </summary>
	public Flowable MatchHeadSequence (Compound exp, Environment env, Globals globals)
	{
		Frame cframe = PairFrame.nil;
		if (exp == Compound.nil)
			return KStream.theEmptyStream;
		return MatchCondition(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 19, new object[] { exp.cdr, env, globals }));
	}

	public Flowable MatchPairOperand (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp != Compound.nil && exp.cdr == Compound.nil)
			return MatchWellFormed(exp.car, cframe, env, globals);
		return KStream.theEmptyStream;
	}

	/// <summary>
	/// wfeCheckExpression must accept the value as a form. Its first item becomes FAtom, and an
	/// empty form fails in MatchFirstOperand.
	/// </summary>
	public Flowable MatchWellFormed (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null)
			return MatchFirstOperand((Compound)exp, cframe, env, globals);
		return KStream.theEmptyStream;
	}

	public Flowable MatchFirstOperand (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp == Compound.nil)
			return KStream.theEmptyStream;
		cframe = cframe.addBinding(new Binding(TyperSymbols.FAtom, exp.car));
		exp = exp.cdr;
		return MatchOperandChain(exp, exp, cframe, env, globals);
	}

	/// <summary>
	/// Prev grows from empty until an element passes MatchOperandSingle. Later candidates stay as
	/// promise 18, so a form with two matching DimList elements yields a frame for each, the nearer
	/// one first.
	/// </summary>
	public Flowable MatchOperandChain (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		Frame start = cframe;
		Flowable res = null;
		SegmentAtom segment = new SegmentAtom(iseg, exp);
		cframe = cframe.addBinding(new Binding(TyperSymbols.Prev, segment));
		for (; exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp))
			if ((res = MatchOperandSingle(exp, cframe, env, globals)) != KStream.theEmptyStream)
				return res.interleave(new GenericPromise(this, 18, new object[] { exp, iseg, start, env, globals }));
		return MatchOperandSingle(exp, cframe, env, globals);
	}

	/// <summary>
	/// Continuation 17 binds everything after the matched DimList element as Rest.
	/// </summary>
	public Flowable MatchOperandSingle (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp == Compound.nil)
			return KStream.theEmptyStream;
		return MatchFunctorCheck(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 17, new object[] { exp.cdr, env, globals }));
	}

	public Flowable BindOperandSegmentB (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		return BindOperandFrameB(exp, exp, cframe, env, globals);
	}

	public Flowable BindOperandFrameB (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		return cframe.addBinding(new Binding(TyperSymbols.Rest, new SegmentAtom(exp, Compound.nil)));
	}

	/// <summary>
	/// The element must be a DimListMarker form; its arguments go to the modifier matcher and then
	/// the declaration matcher.
	/// </summary>
	public Flowable MatchFunctorCheck (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.DimListMarker)) != null)
			return MatchFunctorTail(((Compound)exp).cdr, cframe, env, globals);
		return KStream.theEmptyStream;
	}

	public Flowable MatchFunctorTail (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		return MatchFunctorSequence(exp, exp, cframe, env, globals);
	}

	/// <summary>
	/// Binds Modifiers to the longest leading run of items that pass the VbModifier type check,
	/// without ever trying a shorter run. Example: for items m1, m2 and d1 where only m1 and m2 are
	/// modifiers, Modifiers is m1, m2 and the declaration search starts at d1.
	/// </summary>
	public Flowable MatchFunctorSequence (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		Flowable res = null;
		Frame itemFrame = cframe;
		SegmentAtom segment = new SegmentAtom(iseg, exp);
		cframe = cframe.addBinding(new Binding(TyperSymbols.Modifiers, segment));
		// setEnd runs after exp has moved past an accepted item, so the segment always ends at the
		// first item not yet accepted.
		for (; exp != Compound.nil; segment.setEnd(exp))
		{
			if ((res = MatchTypeGuard(exp.car, itemFrame, env, globals)) == KStream.theEmptyStream)
				break;
			exp = exp.cdr;
			// A single resulting frame is carried to the next item. Several frames fork the rest
			// of the loop through continuation 16, one branch per frame.
			if (res.isSingletonStream())
				itemFrame = (Frame)res.getHead();
			else
				return res.flatmap(new GenericInternalFunction(this, 16, new object[] { exp, iseg, env, globals }));
		}
		return MatchGuardSequence(exp, cframe, env, globals);
	}

	public Flowable MatchTypeGuard (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TyperSymbols.VbModifier, exp, env, globals))
			return KStream.theEmptyStream;
		return cframe;
	}

	public Flowable MatchGuardSequence (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		return MatchGuardChain(exp, exp, cframe, env, globals);
	}

	/// <summary>
	/// PrevDim grows from empty until an item matches as a declaration, and RestDim takes the
	/// remainder. Further positions stay as promise 15, giving one frame per declaration that names
	/// VAtom.
	/// </summary>
	public Flowable MatchGuardChain (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		Frame start = cframe;
		Flowable res = null;
		SegmentAtom segment = new SegmentAtom(iseg, exp);
		cframe = cframe.addBinding(new Binding(TyperSymbols.PrevDim, segment));
		for (; exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp))
			if ((res = MatchExpressionOperand(exp, cframe, env, globals)) != KStream.theEmptyStream)
				return res.interleave(new GenericPromise(this, 15, new object[] { exp, iseg, start, env, globals }));
		return MatchExpressionOperand(exp, cframe, env, globals);
	}

	public Flowable MatchExpressionOperand (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp == Compound.nil)
			return KStream.theEmptyStream;
		return MatchExpressionHead(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 14, new object[] { exp.cdr, env, globals }));
	}

	public Flowable BindExpressionSegment (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		return BindExpressionFrame(exp, exp, cframe, env, globals);
	}

	public Flowable BindExpressionFrame (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		return cframe.addBinding(new Binding(TyperSymbols.RestDim, new SegmentAtom(exp, Compound.nil)));
	}

	/// <summary>
	/// Tries the array form first and the Dim form through promise 12. Continuation 13 then binds
	/// Decl to the whole item.
	/// </summary>
	public Flowable MatchExpressionHead (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		Flowable matched = MatchExpressionBody(exp, cframe, env, globals);
		return matched.flatmap(new GenericInternalFunction(this, 13, new object[] { exp, env, globals }));
	}

	public Flowable BindSymbolFrame (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		cframe = cframe.addBinding(new Binding(TyperSymbols.Decl, exp));
		return cframe;
	}

	public Flowable MatchExpressionBody (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		Frame start = cframe;
		Flowable matched = MatchFunctorPrefixB(exp, cframe, env, globals);
		return matched.interleave(new GenericPromise(this, 12, new object[] { exp, start, env, globals }));
	}

	public Flowable MatchExpressionTail (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		return MatchFunctorPrefix(exp, cframe, env, globals);
	}

	public Flowable MatchFunctorPrefix (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.DimMarker)) != null)
			return MatchFunctorArgs(((Compound)exp).cdr, cframe, env, globals);
		return KStream.theEmptyStream;
	}

	public Flowable MatchFunctorArgs (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		return MatchFunctorChain(exp, exp, cframe, env, globals);
	}

	/// <summary>
	/// Dim form: IsRenames takes the longest run of RenamesToMarker items. MatchPairSequence then
	/// handles the optional WithEvents item, the optional type and the name.
	/// </summary>
	public Flowable MatchFunctorChain (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		Flowable res = null;
		Frame itemFrame = cframe;
		SegmentAtom segment = new SegmentAtom(iseg, exp);
		cframe = cframe.addBinding(new Binding(TyperSymbols.IsRenames, segment));
		for (; exp != Compound.nil; segment.setEnd(exp))
		{
			if ((res = MatchOperandHeadB(exp.car, itemFrame, env, globals)) == KStream.theEmptyStream)
				break;
			exp = exp.cdr;
			if (res.isSingletonStream())
				itemFrame = (Frame)res.getHead();
			else
				return res.flatmap(new GenericInternalFunction(this, 11, new object[] { exp, iseg, env, globals }));
		}
		return MatchEmptyOperandsB(exp, cframe, env, globals);
	}

	public Flowable MatchOperandHeadB (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		return MatchPairGuard(exp, cframe, env, globals);
	}

	public Flowable MatchEmptyOperandsB (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		return MatchPairSequence(exp, cframe, env, globals);
	}

	/// <summary>
	/// Tries both readings of the next item. Taken as an argument-free WithEventsMarker form,
	/// continuation 10 passes TRUE and the items after it; taken as absent, it passes FALSE and all
	/// items. The flag travels as the car of a new Compound so MatchPairTail can bind it. A reading
	/// that leaves the wrong item count fails later in MatchPairOperands.
	/// </summary>
	public Flowable MatchPairSequence (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (Compound.nil == exp)
			return MatchPairTail(new Compound(Globals.FALSE, exp), cframe, env, globals);
		Flowable head = MatchPairHead(exp.car, cframe, env, globals);
		if (head != KStream.theEmptyStream)
			return head.flatmap(new GenericInternalFunction(this, 10, new object[] { exp, env, globals })).interleave((Forzable)MatchPairTail(new Compound(Globals.FALSE, exp), cframe, env, globals));
		return MatchPairTail(new Compound(Globals.FALSE, exp), cframe, env, globals);
	}

	public Flowable MatchPairHead (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		return MatchPairFunctor(exp, cframe, env, globals);
	}

	/// <summary>
	/// Binds IsWithEvents to the flag in the car, then looks for the type.
	/// </summary>
	public Flowable MatchPairTail (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp == Compound.nil)
			return KStream.theEmptyStream;
		cframe = cframe.addBinding(new Binding(TyperSymbols.IsWithEvents, exp.car));
		exp = exp.cdr;
		return MatchPairTailB(exp, cframe, env, globals);
	}

	/// <summary>
	/// Makes the same two-way choice for a TType item. If taken, the item is bound as OrigType and
	/// IsType gets TRUE; if skipped, IsType gets FALSE. Example: for a type item followed by the
	/// name, only the taken reading leaves the single item MatchPairOperands needs.
	/// </summary>
	public Flowable MatchPairTailB (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (Compound.nil == exp)
			return MatchPairOperands(new Compound(Globals.FALSE, exp), cframe, env, globals);
		Flowable symbol = MatchPairSymbol(exp.car, cframe, env, globals);
		if (symbol != KStream.theEmptyStream)
			return MatchPairOperands(new Compound(Globals.TRUE, exp.cdr), (Frame)symbol, env, globals).interleave((Forzable)MatchPairOperands(new Compound(Globals.FALSE, exp), cframe, env, globals));
		return MatchPairOperands(new Compound(Globals.FALSE, exp), cframe, env, globals);
	}

	public Flowable MatchPairSymbol (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TyperSymbols.TType, exp, env, globals))
			return KStream.theEmptyStream;
		cframe = cframe.addBinding(new Binding(TyperSymbols.OrigType, exp));
		return cframe;
	}

	/// <summary>
	/// Expects exactly the flag plus one item. IsType gets the flag, and the item must be a TString
	/// equalp to the first value bound to VAtom, so only the declaration named by the EPair form
	/// matches.
	/// </summary>
	public Flowable MatchPairOperands (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp.Length() != 2)
			return KStream.theEmptyStream;
		cframe = cframe.addBinding(new Binding(TyperSymbols.IsType, exp.car));
		exp = exp.cdr;
		if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TyperSymbols.TString, exp.car, env, globals))
			return KStream.theEmptyStream;
		if (!cframe.getBinding(TyperSymbols.VAtom).firstValue().equalp(exp.car))
			return KStream.theEmptyStream;
		return cframe;
	}

	public Flowable MatchPairFunctor (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.WithEventsMarker)) != null)
			return MatchPairEnd(((Compound)exp).cdr, cframe, env, globals);
		return KStream.theEmptyStream;
	}

	public Flowable MatchPairEnd (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp == Compound.nil)
			return cframe;
		return KStream.theEmptyStream;
	}

	/// <summary>
	/// Accepts a RenamesToMarker form. Its arguments either bind SAtom or, when SAtom is already
	/// bound in this frame, must repeat that segment exactly.
	/// </summary>
	public Flowable MatchPairGuard (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.RenamesToMarker)) != null)
			return MatchPairGuardTail(((Compound)exp).cdr, cframe, env, globals);
		return KStream.theEmptyStream;
	}

	public Flowable MatchPairGuardTail (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (cframe.getValue(TyperSymbols.SAtom) != null)
			return MatchSegmentBinding(exp, cframe, env, globals);
		return BindSegmentBinding(exp, exp, cframe, env, globals);
	}

	/// <summary>
	/// MatchSegmentEndB accepts only at the end of the list, so the loop never returns early and
	/// the single frame binds SAtom to all the arguments.
	/// </summary>
	public Flowable BindSegmentBinding (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		Frame start = cframe;
		Flowable res = null;
		SegmentAtom segment = new SegmentAtom(iseg, exp);
		cframe = cframe.addBinding(new Binding(TyperSymbols.SAtom, segment));
		for (; exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp))
			if ((res = MatchSegmentEndB(exp, cframe, env, globals)) != KStream.theEmptyStream)
				return res.interleave(new GenericPromise(this, 9, new object[] { exp, iseg, start, env, globals }));
		return MatchSegmentEndB(exp, cframe, env, globals);
	}

	/// <summary>
	/// Compares the arguments item by item with the bound SAtom segment, then requires them to end.
	/// A shorter, longer or different list fails, and a binding that is not a segment throws.
	/// </summary>
	public Flowable MatchSegmentBinding (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		Sexp bound = cframe.getBinding(TyperSymbols.SAtom).firstValue();
		if (!(bound is SegmentAtom))
			throw new System.Exception("Matcher evaluation error #3055: Invalid binding of segment");
		SegmentAtom segment = (SegmentAtom)bound;
		Compound end = segment.getEnd();
		for (Compound item = segment.getStart(); item != end; item = item.cdr, exp = exp.cdr)
			if (exp == Compound.nil || !exp.car.equalp(item.car))
				return KStream.theEmptyStream;
		return MatchSegmentEnd(exp, cframe, env, globals);
	}

	public Flowable MatchSegmentEnd (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp == Compound.nil)
			return cframe;
		return KStream.theEmptyStream;
	}

	public Flowable MatchSegmentEndB (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp == Compound.nil)
			return cframe;
		return KStream.theEmptyStream;
	}

	/// <summary>
	/// Array form: after DimArrayMarker come a run of RenamesToMarker items (IsRenames), a run of
	/// argument-free NewVarMarker forms (IsNew), a run of VbType items (IsType), then the name
	/// equalp to VAtom, with the remainder as ArraySize.
	/// </summary>
	public Flowable MatchFunctorPrefixB (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.DimArrayMarker)) != null)
			return MatchFunctorArgsB(((Compound)exp).cdr, cframe, env, globals);
		return KStream.theEmptyStream;
	}

	public Flowable MatchFunctorArgsB (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		return MatchFunctorSegment(exp, exp, cframe, env, globals);
	}

	public Flowable MatchFunctorSegment (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		Flowable res = null;
		Frame itemFrame = cframe;
		SegmentAtom segment = new SegmentAtom(iseg, exp);
		cframe = cframe.addBinding(new Binding(TyperSymbols.IsRenames, segment));
		for (; exp != Compound.nil; segment.setEnd(exp))
		{
			if ((res = MatchSequenceItem(exp.car, itemFrame, env, globals)) == KStream.theEmptyStream)
				break;
			exp = exp.cdr;
			if (res.isSingletonStream())
				itemFrame = (Frame)res.getHead();
			else
				return res.flatmap(new GenericInternalFunction(this, 8, new object[] { exp, iseg, env, globals }));
		}
		return MatchSequenceEnd(exp, cframe, env, globals);
	}

	public Flowable MatchSequenceItem (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		return MatchSequenceFunctorPrefix(exp, cframe, env, globals);
	}

	public Flowable MatchSequenceEnd (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		return MatchSequenceSegment(exp, exp, cframe, env, globals);
	}

	public Flowable MatchSequenceSegment (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		Flowable res = null;
		Frame itemFrame = cframe;
		SegmentAtom segment = new SegmentAtom(iseg, exp);
		cframe = cframe.addBinding(new Binding(TyperSymbols.IsNew, segment));
		for (; exp != Compound.nil; segment.setEnd(exp))
		{
			if ((res = MatchSequenceOperand(exp.car, itemFrame, env, globals)) == KStream.theEmptyStream)
				break;
			exp = exp.cdr;
			if (res.isSingletonStream())
				itemFrame = (Frame)res.getHead();
			else
				return res.flatmap(new GenericInternalFunction(this, 7, new object[] { exp, iseg, env, globals }));
		}
		return MatchSequenceRest(exp, cframe, env, globals);
	}

	public Flowable MatchSequenceOperand (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		return MatchSequenceFunctor(exp, cframe, env, globals);
	}

	public Flowable MatchSequenceRest (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		return MatchSequenceRestB(exp, exp, cframe, env, globals);
	}

	public Flowable MatchSequenceRestB (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		Flowable res = null;
		Frame itemFrame = cframe;
		SegmentAtom segment = new SegmentAtom(iseg, exp);
		cframe = cframe.addBinding(new Binding(TyperSymbols.IsType, segment));
		for (; exp != Compound.nil; segment.setEnd(exp))
		{
			if ((res = MatchSequenceGuard(exp.car, itemFrame, env, globals)) == KStream.theEmptyStream)
				break;
			exp = exp.cdr;
			if (res.isSingletonStream())
				itemFrame = (Frame)res.getHead();
			else
				return res.flatmap(new GenericInternalFunction(this, 6, new object[] { exp, iseg, env, globals }));
		}
		return MatchSequenceGuardEnd(exp, cframe, env, globals);
	}

	public Flowable MatchSequenceGuard (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TyperSymbols.VbType, exp, env, globals))
			return KStream.theEmptyStream;
		return cframe;
	}

	/// <summary>
	/// The item after the type run must be equalp to VAtom's first value. Everything after it,
	/// possibly nothing, becomes ArraySize.
	/// </summary>
	public Flowable MatchSequenceGuardEnd (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp == Compound.nil || !cframe.getBinding(TyperSymbols.VAtom).firstValue().equalp(exp.car))
			return KStream.theEmptyStream;
		exp = exp.cdr;
		return BindSequenceGuard(exp, exp, cframe, env, globals);
	}

	public Flowable BindSequenceGuard (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		return cframe.addBinding(new Binding(TyperSymbols.ArraySize, new SegmentAtom(exp, Compound.nil)));
	}

	public Flowable MatchSequenceFunctor (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.NewVarMarker)) != null)
			return MatchSequenceFunctorEnd(((Compound)exp).cdr, cframe, env, globals);
		return KStream.theEmptyStream;
	}

	public Flowable MatchSequenceFunctorEnd (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp == Compound.nil)
			return cframe;
		return KStream.theEmptyStream;
	}

	public Flowable MatchSequenceFunctorPrefix (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.RenamesToMarker)) != null)
			return MatchSequenceHeadB(((Compound)exp).cdr, cframe, env, globals);
		return KStream.theEmptyStream;
	}

	/// <summary>
	/// Applies the same bind-or-compare rule for SAtom as MatchPairGuardTail.
	/// </summary>
	public Flowable MatchSequenceHeadB (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (cframe.getValue(TyperSymbols.SAtom) != null)
			return MatchSegmentChainB(exp, cframe, env, globals);
		return BindSegmentChainB(exp, exp, cframe, env, globals);
	}

	/// <summary>
	/// As in BindSegmentBinding, only the end of the list is accepted, so SAtom covers all the
	/// arguments.
	/// </summary>
	public Flowable BindSegmentChainB (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		Frame start = cframe;
		Flowable res = null;
		SegmentAtom segment = new SegmentAtom(iseg, exp);
		cframe = cframe.addBinding(new Binding(TyperSymbols.SAtom, segment));
		for (; exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp))
			if ((res = MatchSegmentChainEnd(exp, cframe, env, globals)) != KStream.theEmptyStream)
				return res.interleave(new GenericPromise(this, 5, new object[] { exp, iseg, start, env, globals }));
		return MatchSegmentChainEnd(exp, cframe, env, globals);
	}

	public Flowable MatchSegmentChainB (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		Sexp bound = cframe.getBinding(TyperSymbols.SAtom).firstValue();
		if (!(bound is SegmentAtom))
			throw new System.Exception("Matcher evaluation error #3055: Invalid binding of segment");
		SegmentAtom segment = (SegmentAtom)bound;
		Compound end = segment.getEnd();
		for (Compound item = segment.getStart(); item != end; item = item.cdr, exp = exp.cdr)
			if (exp == Compound.nil || !exp.car.equalp(item.car))
				return KStream.theEmptyStream;
		return MatchSegmentRestEnd(exp, cframe, env, globals);
	}

	public Flowable MatchSegmentRestEnd (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp == Compound.nil)
			return cframe;
		return KStream.theEmptyStream;
	}

	public Flowable MatchSegmentChainEnd (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp == Compound.nil)
			return cframe;
		return KStream.theEmptyStream;
	}

	/// <summary>
	/// Accepts an EPair form with exactly two arguments, binding the first as VAtom and the second
	/// as TAtom.
	/// </summary>
	public Flowable MatchCondition (Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.EPair)) != null)
			return MatchConditionBody(((Compound)exp).cdr, cframe, env, globals);
		return KStream.theEmptyStream;
	}

	public Flowable MatchConditionBody (Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp.Length() != 2)
			return KStream.theEmptyStream;
		cframe = cframe.addBinding(new Binding(TyperSymbols.VAtom, exp.car));
		exp = exp.cdr;
		cframe = cframe.addBinding(new Binding(TyperSymbols.TAtom, exp.car));
		return cframe;
	}

	/// <summary>
	/// Resumes a suspended step for the GenericInternalFunction and GenericPromise objects built in
	/// this class. state holds what the creator packed, in order, and arg is the value or frame
	/// being mapped. Promise labels 5, 9, 15, 18 and 22 restart a segment search one item further
	/// on from the saved start frame. Labels 20, 21, 24 and 25 extend the closure's own env with
	/// one frame for apply's CallXOperator path.
	/// </summary>
	public override Flowable call(int label, object[] state, Sexp arg)
	{
		Flowable res = null;
		switch(label)
		{
		case 0:
			res = ReduceTrueBranch(arg, (Environment)state[0], (Globals)state[1]);
			break;
		case 1:
			res = ReduceFalseBranch(arg, (Environment)state[0], (Globals)state[1]);
			break;
		case 2:
			res = MatchTrueBranchB((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
			break;
		case 3:
			res = ReduceConstant(arg, (Environment)state[0], (Globals)state[1]);
			break;
		case 4:
			res = ReduceFalseCondition(arg, (Environment)state[0], (Globals)state[1]);
			break;
		case 5:
			res = BindSegmentChainB(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
			break;
		case 6:
			res = MatchSequenceRestB((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
			break;
		case 7:
			res = MatchSequenceSegment((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
			break;
		case 8:
			res = MatchFunctorSegment((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
			break;
		case 9:
			res = BindSegmentBinding(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
			break;
		// WithEvents reading: a TRUE flag followed by the items after the matched form.
		case 10:
			res = MatchPairTail(new Compound(Globals.TRUE, ((Compound)state[0]).cdr), (Frame)arg, (Environment)state[1], (Globals)state[2]);
			break;
		case 11:
			res = MatchFunctorChain((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
			break;
		case 12:
			res = MatchExpressionTail((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
			break;
		case 13:
			res = BindSymbolFrame((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
			break;
		case 14:
			res = BindExpressionSegment((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
			break;
		case 15:
			res = MatchGuardChain(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
			break;
		case 16:
			res = MatchFunctorSequence((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
			break;
		case 17:
			res = BindOperandSegmentB((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
			break;
		case 18:
			res = MatchOperandChain(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
			break;
		case 19:
			res = MatchPairOperand((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
			break;
		// The extended environment is stored in the shared static InternalFunction.addjoinresult
		// before the body is called; state[0] holds only globals.
		case 20:
			InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
			res = EvaluateDefinitions(InternalFunction.addjoinresult, (Globals)state[0]);
			break;
		case 21:
			InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
			res = BuildLeadingResult(InternalFunction.addjoinresult, (Globals)state[0]);
			break;
		case 22:
			res = MatchSegmentChain(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
			break;
		case 23:
			res = BindOperandSegment((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
			break;
		case 24:
			InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
			res = BuildSegmentResult(InternalFunction.addjoinresult, (Globals)state[0]);
			break;
		case 25:
			InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
			res = InstallCoreDefinitions(InternalFunction.addjoinresult, (Globals)state[0]);
			break;
		}
		return res;
	}

}
}
