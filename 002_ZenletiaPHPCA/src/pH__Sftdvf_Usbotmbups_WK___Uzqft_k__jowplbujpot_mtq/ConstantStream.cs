/*
 * Produces a PercentCall expression for a method reference inside the Kablok evaluator. A
 * ConstantStream built with closure id 2 receives one argument and reads MethodRef, Params, Self
 * and related variables from its environment. From these it settles the original parameter types
 * and the ref and out flags, then maps Self; depending on IsNull of that result it either keeps it
 * or builds a PercentCall whose PercentParam holds one converted entry per parameter. The same
 * class also supplies every helper closure this needs: apply dispatches on closureid to small
 * bodies, ifmethod runs the numbered arms of conditionals, and call resumes lazy matches and
 * exception-guarded stream tails. Steps pass data through variables defined and set on the shared
 * Environment, so their order matters. Pattern helpers return a Frame of bindings on success or
 * KStream.theEmptyStream on failure, and callers adjoin the first frame to the environment.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq;

using Zenletia.Kablok.Runtime.evaluator.commands;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.influence;
using Zenletia.Kablok.Runtime.evaluator.searchstrategy;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.interpreters;
using Zenletia.Kablok.Runtime.math;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.strings;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.defaults;
using Zenletia.Kablok.Runtime.matcher.sepia;
using System.Numerics;
using Zenletia.Kablok.Runtime.evaluator.database;
using Zenletia.Kablok.Runtime.utils.external;


/// <summary>
/// One class serves many closure roles, selected by closureid. Each instance keeps the Environment
/// it was built with, so a ConstantStream created inside a body sees the bindings adjoined for that
/// body. For example, ConstantStream(12) sees the OriginalType bound in the MapParam frame.
/// </summary>
[System.Serializable]
public class ConstantStream : ClosureAtom {
    /// <summary>
    /// Runs one arm of a conditional that an ifinternalfunction in this class names by label. Each
    /// such object is built with two labels, and the value it receives picks one of them. Arms come
    /// in adjacent pairs. Chained pairs such as (1048,1047) followed by (1050,1049) combine
    /// TRUE/FALSE constant arms with arms that do real work to form compound tests.
    /// </summary>
    public override Flowable ifmethod(int label, Environment env, Globals globals) {
        Flowable result = null;
        switch (label) {
        case 1103:
            // 1103 and 1104 are the two arms chosen by IsNull of Temp in MapSelf: either Temp, the
            // mapped Self, is returned as it is, or BuildMappedCall builds a new call.
            result = env.lookupVariable(SymbolConstants.Temp); break;
        case 1104:
            result = BuildMappedCall(env, globals); break;
        case 1101:
            // 1101 and 1102 are the arms of MapParam's Outp test. 1102 wraps the Result left by
            // ConvertParam and WrapRefParam in PercentOutParam and stores it back, so the out
            // wrapper is always the outermost one.
            result = Globals.TRUE; break;
        case 1102:
            result = env.setVariable(SymbolConstants.Result, env.lookupVariable(SymbolConstants.PercentOutParam).apply(((Flowable)env.lookupVariable(SymbolConstants.Result)).crossCons(Compound.nil), null, globals)); break;
        case 1099:
            // 1099 and 1100 are the arms of ConvertParam's Ref test for a RefMarker parameter.
            // 1100 passes the marker's inner XVariable to Arrow, while 1099 forces the whole
            // Param, marker included, to OriginalType.
            result = env.lookupVariable(SymbolConstants.ForceType).apply(((Flowable)env.lookupVariable(SymbolConstants.OriginalType)).crossCons(((Flowable)env.lookupVariable(SymbolConstants.Param)).crossCons(Compound.nil)), null, globals); break;
        case 1100:
            result = env.lookupVariable(SymbolConstants.Arrow).apply(((Flowable)env.lookupVariable(SymbolConstants.XVariable)).crossCons(Compound.nil), null, globals); break;
        case 1097:
            // 1097 and 1098 supply the call target in BuildMappedCall. 1098 gives Newname. 1097
            // gives Arrow applied to MethodRef followed by every element of WithoutMap, which is
            // an empty list unless arm 1076 filled it.
            result = env.lookupVariable(SymbolConstants.Arrow).apply(((Flowable)env.lookupVariable(SymbolConstants.MethodRef)).crossCons(((Flowable)env.lookupVariable(SymbolConstants.WithoutMap)).crossAppend(Compound.nil)), null, globals); break;
        case 1098:
            result = env.lookupVariable(SymbolConstants.Newname); break;
        case 1095:
            // 1095 and 1096 are the arms for Params being longer than OriginalTypes. 1096 trims
            // the parameter lists through MoveExtraParams. 1095 repeats the length test and,
            // through 1086, pads OriginalTypes instead.
            result = env.lookupVariable(SymbolConstants.GreaterThan).apply(((Flowable)env.lookupVariable(SymbolConstants.SegmentLength)).apply(((Flowable)env.lookupVariable(SymbolConstants.Params)).crossCons(Compound.nil), null, globals).crossCons(((Flowable)env.lookupVariable(SymbolConstants.SegmentLength)).apply(((Flowable)env.lookupVariable(SymbolConstants.OriginalTypes)).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1086, 1085, this, env, globals)); break;
        case 1096:
            result = MoveExtraParams(env, globals); break;
        case 1093:
            result = Globals.FALSE; break;
        case 1094:
            // 1094 asks SegmentIncludes whether the CalcHandle result of MethodRef contains
            // VariableArgsFunc. It folds the answer through the constant arms 1090/1089, then
            // consults StBuiltin on the GetHandle result through 1092/1091 and 1088/1087, to
            // choose between MoveExtraParams and padding.
            result = env.lookupVariable(SymbolConstants.SegmentIncludes).apply(MUtils.the_sexecuting(SymbolConstants.CalcHandle, env.lookupVariable(SymbolConstants.MethodRef)).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolConstants.VariableArgsFunc).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1090, 1089, this, env, globals)).flatmap(new ifinternalfunction(1092, 1091, this, env, globals)); break;
        case 1091:
            result = Globals.FALSE; break;
        case 1092:
            result = env.lookupVariable(SymbolConstants.StBuiltin).apply(MUtils.the_sexecuting(SymbolConstants.GetHandle, env.lookupVariable(SymbolConstants.MethodRef)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1088, 1087, this, env, globals)); break;
        case 1089:
            result = Globals.TRUE; break;
        case 1090:
            result = Globals.FALSE; break;
        case 1087:
            result = Globals.TRUE; break;
        case 1088:
            result = Globals.FALSE; break;
        case 1085:
            result = Globals.TRUE; break;
        case 1086:
            // Extends OriginalTypes. SegmentNthRest receives len(OriginalTypes) and Params, and
            // each element it yields is mapped through ConstantStream(10). That closure ignores
            // its argument and returns ObjectMarker(), so every appended type is ObjectMarker()
            // whatever the parameter was. The appended types come after the existing ones.
            result = env.setVariable(SymbolConstants.OriginalTypes, env.lookupVariable(SymbolConstants.Segment).apply(((Flowable)env.lookupVariable(SymbolConstants.OriginalTypes)).crossAppend(env.lookupVariable(SymbolConstants.MapSegment).apply(new ConstantStream(10, env, globals).crossCons(env.lookupVariable(SymbolConstants.SegmentNthRest).apply(((Flowable)env.lookupVariable(SymbolConstants.SegmentLength)).apply(((Flowable)env.lookupVariable(SymbolConstants.OriginalTypes)).crossCons(Compound.nil), null, globals).crossCons(((Flowable)env.lookupVariable(SymbolConstants.Params)).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossAppend(Compound.nil)), null, globals)); break;
        case 1083:
            // Arm 1083 repeats the test for OriginalTypes being longer than Params. Through
            // 1078/1077 it decides whether SegmentNthFirst trims OriginalTypes to len(Params)
            // entries.
            result = env.lookupVariable(SymbolConstants.GreaterThan).apply(((Flowable)env.lookupVariable(SymbolConstants.SegmentLength)).apply(((Flowable)env.lookupVariable(SymbolConstants.OriginalTypes)).crossCons(Compound.nil), null, globals).crossCons(((Flowable)env.lookupVariable(SymbolConstants.SegmentLength)).apply(((Flowable)env.lookupVariable(SymbolConstants.Params)).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1078, 1077, this, env, globals)); break;
        case 1084:
            result = AddDefaultArgs(env, globals); break;
        case 1081:
            result = Globals.FALSE; break;
        case 1082:
            // StBuiltin on the GetHandle result of MethodRef is folded through the constant arms
            // 1080/1079. Together with the length test, it decides whether AddDefaultArgs (1084)
            // or the trimming path (1083) runs.
            result = env.lookupVariable(SymbolConstants.StBuiltin).apply(MUtils.the_sexecuting(SymbolConstants.GetHandle, env.lookupVariable(SymbolConstants.MethodRef)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1080, 1079, this, env, globals)); break;
        case 1079:
            result = Globals.TRUE; break;
        case 1080:
            result = Globals.FALSE; break;
        case 1077:
            result = Globals.TRUE; break;
        case 1078:
            result = env.setVariable(SymbolConstants.OriginalTypes, env.lookupVariable(SymbolConstants.SegmentNthFirst).apply(((Flowable)env.lookupVariable(SymbolConstants.SegmentLength)).apply(((Flowable)env.lookupVariable(SymbolConstants.Params)).crossCons(Compound.nil), null, globals).crossCons(((Flowable)env.lookupVariable(SymbolConstants.OriginalTypes)).crossCons(Compound.nil)), null, globals)); break;
        case 1075:
            result = Globals.TRUE; break;
        case 1076:
            // Sets WithoutMap to a one-element segment holding WithoutMapArrow(). It is reached
            // only through the StartsWithIdOrDot test, combined with MtLastMapStatus compared to
            // NotMap in 1074.
            result = env.setVariable(SymbolConstants.WithoutMap, env.lookupVariable(SymbolConstants.Segment).apply(env.lookupVariable(SymbolConstants.WithoutMapArrow).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals)); break;
        case 1073:
            result = Globals.FALSE; break;
        case 1074:
            result = env.lookupVariable(SymbolConstants.IsEqual).apply(((Flowable)env.lookupVariable(SymbolConstants.MtLastMapStatus)).crossCons(((Flowable)env.lookupVariable(SymbolConstants.NotMap)).crossCons(Compound.nil)), null, globals); break;
        case 1071:
            result = Globals.TRUE; break;
        case 1072:
            // Queues a pre-statement warning on StatementsControl tagged
            // VoidFunctionExpressionLog. The detail text is WarningDetail joined with the
            // SegmentFirst of SegmentReverse applied to the CalcHandle result, so the message
            // names one element of the handle.
            result = MUtils.the_sexecuting(SymbolConstants.AddPreStats, env.lookupVariable(SymbolConstants.StatementsControl)).apply(env.lookupVariable(SymbolConstants.PrintWarning).apply(((Flowable)env.lookupVariable(SymbolConstants.VoidFunctionExpressionLog)).crossCons(((Sexp)Markers.WarningPrefix).crossCons(env.lookupVariable(SymbolConstants.StringAppend).apply(((Sexp)Markers.WarningDetail).crossCons(env.lookupVariable(SymbolConstants.SegmentFirst).apply(env.lookupVariable(SymbolConstants.SegmentReverse).apply(MUtils.the_sexecuting(SymbolConstants.CalcHandle, env.lookupVariable(SymbolConstants.MethodRef)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil))), null, globals).crossCons(Compound.nil), null, globals); break;
        case 1069:
            result = Globals.FALSE; break;
        case 1070:
            // Compares Self with CurrentStatement. Through 1064/1063 and 1066/1065 it combines
            // that with whether RetType equals VoidMarker(). This result feeds the choice of the
            // 1072 warning, after the IsBuiltin test in MapCall.
            result = env.lookupVariable(SymbolConstants.IsEqual).apply(((Flowable)env.lookupVariable(SymbolConstants.Self)).crossCons(((Flowable)env.lookupVariable(SymbolConstants.CurrentStatement)).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1064, 1063, this, env, globals)).flatmap(new ifinternalfunction(1066, 1065, this, env, globals)); break;
        case 1067:
            result = Globals.TRUE; break;
        case 1068:
            result = Globals.FALSE; break;
        case 1065:
            result = Globals.FALSE; break;
        case 1066:
            result = env.lookupVariable(SymbolConstants.IsEqual).apply(((Flowable)env.lookupVariable(SymbolConstants.RetType)).crossCons(env.lookupVariable(SymbolConstants.VoidMarker).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals); break;
        case 1063:
            result = Globals.TRUE; break;
        case 1064:
            result = Globals.FALSE; break;
        case 1061:
            result = Globals.TRUE; break;
        case 1062:
            // Builds the same warning as 1072 but tags it MemberNotSupportedLog. It is reached
            // from the constructor-classification and variable-function tests in MapCall.
            result = MUtils.the_sexecuting(SymbolConstants.AddPreStats, env.lookupVariable(SymbolConstants.StatementsControl)).apply(env.lookupVariable(SymbolConstants.PrintWarning).apply(((Flowable)env.lookupVariable(SymbolConstants.MemberNotSupportedLog)).crossCons(((Sexp)Markers.WarningPrefix).crossCons(env.lookupVariable(SymbolConstants.StringAppend).apply(((Sexp)Markers.WarningDetail).crossCons(env.lookupVariable(SymbolConstants.SegmentFirst).apply(env.lookupVariable(SymbolConstants.SegmentReverse).apply(MUtils.the_sexecuting(SymbolConstants.CalcHandle, env.lookupVariable(SymbolConstants.MethodRef)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil))), null, globals).crossCons(Compound.nil), null, globals); break;
        case 1059:
            result = Globals.FALSE; break;
        case 1060:
            // Sends the IsVariableFunc value through call label 3, CheckVariableFunction. That
            // keeps a non-FALSE value and, only on FALSE, asks StIsVariable about the CalcHandle
            // result. The second lookup is therefore skipped when the first already gave an
            // answer.
            result = env.lookupVariable(SymbolConstants.IsVariableFunc).flatmap(new GenericInternalFunction((DelayedCallInterface)this, 3, new object[]{env, globals})); break;
        case 1057:
            result = Globals.TRUE; break;
        case 1058:
            result = Globals.FALSE; break;
        case 1055:
            result = Globals.FALSE; break;
        case 1056:
            // This arm is used by the IsVariableFunc definition in MapCall. It evaluates
            // IsVariableFunction on MethodRef, while its partner 1055 is the constant FALSE.
            result = MUtils.the_sexecuting(SymbolConstants.IsVariableFunction, env.lookupVariable(SymbolConstants.MethodRef)); break;
        case 1053:
            result = Globals.TRUE; break;
        case 1054:
            // Replaces OutParams with one entry per element of Params. ConstantStream(4) discards
            // its argument and returns DefaultValue, so every entry is that marker.
            result = env.setVariable(SymbolConstants.OutParams, env.lookupVariable(SymbolConstants.MapSegment).apply(new ConstantStream(4, env, globals).crossCons(((Flowable)env.lookupVariable(SymbolConstants.Params)).crossCons(Compound.nil)), null, globals)); break;
        case 1051:
            result = Globals.TRUE; break;
        case 1052:
            result = Globals.FALSE; break;
        case 1049:
            result = Globals.TRUE; break;
        case 1050:
            // Replaces RefParams with one DefaultValue marker per element of Params, using
            // ConstantStream(3), which ignores its argument.
            result = env.setVariable(SymbolConstants.RefParams, env.lookupVariable(SymbolConstants.MapSegment).apply(new ConstantStream(3, env, globals).crossCons(((Flowable)env.lookupVariable(SymbolConstants.Params)).crossCons(Compound.nil)), null, globals)); break;
        case 1047:
            result = Globals.TRUE; break;
        case 1048:
            result = Globals.FALSE; break;
        }
        return result;
    }
    /// <summary>
    /// Argument matcher for closure id 2. It accepts exactly one argument and binds it to Tl in a
    /// fresh frame. Zero or several arguments give KStream.theEmptyStream, which sends apply to its
    /// fallback.
    /// </summary>
    public Flowable MatchEntryArgs(Compound exp, Environment env, Globals globals) {
        Frame result = PairFrame.nil;
        if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
            result = result.addBinding(new Binding(SymbolConstants.Tl, exp.car));
            return result;
        } else return KStream.theEmptyStream;
    }
    /// <summary>
    /// Body of closure id 2. Each step forces its result with forceAllSolutions, so every
    /// environment update happens before the next step reads it. RefParams, OutParams and
    /// OriginalTypes must be settled before ConstantStream(7) maps Self, because BuildMappedCall
    /// reads them. The returned value is Result as left by FlattenVariableParams.
    /// </summary>
    public Flowable MapCall(Environment env, Globals globals) {
        ((Sexp)env.defineVariable(SymbolConstants.WithoutMap, Compound.nil)).forceAllSolutions();
        ((Sexp)env.defineVariable(SymbolConstants.OriginalTypes, env.lookupVariable(SymbolConstants.Segment).apply(Compound.nil, null, globals))).forceAllSolutions();
        ((Sexp)env.defineVariable(SymbolConstants.SelfToMap, env.lookupVariable(SymbolConstants.Self))).forceAllSolutions();
        ((Sexp)env.defineVariable(SymbolConstants.RefParams, env.lookupVariable(SymbolConstants.Segment).apply(Compound.nil, null, globals))).forceAllSolutions();
        ((Sexp)env.defineVariable(SymbolConstants.OutParams, env.lookupVariable(SymbolConstants.Segment).apply(Compound.nil, null, globals))).forceAllSolutions();
        // RefParams is taken from StGetRefParams on the GetHandle result of MethodRef. The empty
        // segment defined above only reserves the variable.
        env.setVariable(SymbolConstants.RefParams, env.lookupVariable(SymbolConstants.StGetRefParams).apply(MUtils.the_sexecuting(SymbolConstants.GetHandle, env.lookupVariable(SymbolConstants.MethodRef)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals)).forceAllSolutions();
        // OutParams is reset to an empty segment. Unless Params is also empty, the length test
        // below will therefore rebuild it as default markers.
        env.setVariable(SymbolConstants.OutParams, env.lookupVariable(SymbolConstants.Segment).apply(Compound.nil, null, globals)).forceAllSolutions();
        // When len(RefParams) differs from len(Params), arm 1050 rebuilds RefParams as one
        // DefaultValue per parameter; when the lengths are equal, RefParams is kept. The two
        // chained pairs give this outcome from IsEqual's TRUE or FALSE, so the later per-parameter
        // mapping always has a ref flag to read.
        env.lookupVariable(SymbolConstants.IsEqual).apply(((Flowable)env.lookupVariable(SymbolConstants.SegmentLength)).apply(((Flowable)env.lookupVariable(SymbolConstants.RefParams)).crossCons(Compound.nil), null, globals).crossCons(((Flowable)env.lookupVariable(SymbolConstants.SegmentLength)).apply(((Flowable)env.lookupVariable(SymbolConstants.Params)).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1048, 1047, this, env, globals)).flatmap(new ifinternalfunction(1050, 1049, this, env, globals)).forceAllSolutions();
        // Same check for OutParams: arm 1054 rebuilds it with one DefaultValue per parameter when
        // its length differs from that of Params.
        env.lookupVariable(SymbolConstants.IsEqual).apply(((Flowable)env.lookupVariable(SymbolConstants.SegmentLength)).apply(((Flowable)env.lookupVariable(SymbolConstants.OutParams)).crossCons(Compound.nil), null, globals).crossCons(((Flowable)env.lookupVariable(SymbolConstants.SegmentLength)).apply(((Flowable)env.lookupVariable(SymbolConstants.Params)).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1052, 1051, this, env, globals)).flatmap(new ifinternalfunction(1054, 1053, this, env, globals)).forceAllSolutions();
        // GetOriginalTypes turns a NotFound error from the type lookup into Unresolved() types
        // instead of letting it escape MapCall.
        env.setVariable(SymbolConstants.OriginalTypes, GetOriginalTypes(env, globals)).forceAllSolutions();
        // InsideCall is TRUE only while the checks and the mapping of Self below run. It is set
        // back to FALSE right after Result is stored.
        env.setVariable(SymbolConstants.InsideCall, Globals.TRUE).forceAllSolutions();
        ((Sexp)env.defineVariable(SymbolConstants.IsVariableFunc, IsIdCall(env, globals).flatmap(new ifinternalfunction(1056, 1055, this, env, globals)))).forceAllSolutions();
        // Decides whether to queue the MemberNotSupportedLog warning (1062) from three inputs.
        // These are ContextClassification of MethodRef compared with ConstructorName, the
        // IsVariableFunc value, and StIsVariable when that value is FALSE. IsVariableFunc must be
        // defined on the line above because arm 1060 reads it.
        env.lookupVariable(SymbolConstants.IsEqual).apply(MUtils.the_sexecuting(SymbolConstants.ContextClassification, env.lookupVariable(SymbolConstants.MethodRef)).crossCons(((Flowable)env.lookupVariable(SymbolConstants.ConstructorName)).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1058, 1057, this, env, globals)).flatmap(new ifinternalfunction(1060, 1059, this, env, globals)).flatmap(new ifinternalfunction(1062, 1061, this, env, globals)).forceAllSolutions();
        ((Sexp)env.defineVariable(SymbolConstants.RetType, env.lookupVariable(SymbolConstants.GetType).apply(((Flowable)env.lookupVariable(SymbolConstants.Self)).crossCons(Compound.nil), null, globals))).forceAllSolutions();
        // Decides whether to queue the VoidFunctionExpressionLog warning (1072) from three tests.
        // IsBuiltin on StSymbol is given the CalcHandle result followed by MethodName; Self is
        // compared with CurrentStatement; RetType is compared with VoidMarker(). RetType must be
        // defined on the line above because arm 1066 reads it.
        MUtils.the_sexecuting(SymbolConstants.IsBuiltin, env.lookupVariable(SymbolConstants.StSymbol)).apply(MUtils.the_sexecuting(SymbolConstants.CalcHandle, env.lookupVariable(SymbolConstants.MethodRef)).apply(Compound.nil, null, globals).crossAppend(((Flowable)env.lookupVariable(SymbolConstants.MethodName)).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1068, 1067, this, env, globals)).flatmap(new ifinternalfunction(1070, 1069, this, env, globals)).flatmap(new ifinternalfunction(1072, 1071, this, env, globals)).forceAllSolutions();
        ((Sexp)env.defineVariable(SymbolConstants.Result, new ConstantStream(7, env, globals).apply(Compound.nil, null, globals))).forceAllSolutions();
        // Cleared once ConstantStream(7) has mapped Self and Result is stored.
        env.setVariable(SymbolConstants.InsideCall, Globals.FALSE).forceAllSolutions();
        // Runs last so it sees the final Result. If Result is not a PercentCall containing a
        // PercentMapVariableParams group, it returns nil and leaves Result as it was.
        FlattenVariableParams(env, globals).forceAllSolutions();
        // Read back from the environment, since FlattenVariableParams may have replaced Result.
        return env.lookupVariable(SymbolConstants.Result);
    }
    /// <summary>
    /// Splices a PercentMapVariableParams group into the surrounding parameter list; only the first
    /// match is used, through getHead. For example, PercentCall(m, PercentParam(a,
    /// PercentMapVariableParams(b, c), d)) binds M=m, S0=(a), P=(b c) and S1=(d). It then becomes
    /// PercentCall(m, PercentParam(a, b, c, d)).
    /// </summary>
    public Flowable FlattenVariableParams(Environment e, Globals globals) {
        Environment env = e;
        Sexp exp = env.lookupVariable(SymbolConstants.Result).getHead();
        Flowable result = null;
        Frame cframe = PairFrame.nil;
        if ((result = MatchPercentCall(exp, cframe, env, globals)) != KStream.theEmptyStream) {
            env = env.adjoin(result.getHead());
            // The new PercentParam is S0, then P, then S1, appended in that order. M stays the
            // call head.
            return env.setVariable(SymbolConstants.Result, env.lookupVariable(SymbolConstants.PercentCall).apply(((Flowable)env.lookupVariable(SymbolConstants.M)).crossCons(env.lookupVariable(SymbolConstants.PercentParam).apply(((Flowable)env.lookupVariable(SymbolConstants.S0)).crossAppend(((Flowable)env.lookupVariable(SymbolConstants.P)).crossAppend(((Flowable)env.lookupVariable(SymbolConstants.S1)).crossAppend(Compound.nil))), null, globals).crossCons(Compound.nil)), null, globals));
        } else {
            // No match: nil is returned and Result is not touched.
            result =PairFrame.nil;
            return Compound.nil;
        }
    }
    /// <summary>
    /// Matches an expression whose functor is PercentCall and passes its arguments on. Any other
    /// shape yields the empty stream.
    /// </summary>
    public Flowable MatchPercentCall(Sexp exp, Frame cframe, Environment env, Globals globals) {
        Sexp matched = null;
        if ((matched = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.PercentCall)) != null) return MatchPercentCallArgs(((Compound)matched).cdr, cframe, env, globals); else return KStream.theEmptyStream;
    }
    /// <summary>
    /// Requires exactly two arguments. The first is bound to M, and the second must itself be a
    /// PercentParam expression.
    /// </summary>
    public Flowable MatchPercentCallArgs(Compound exp, Frame fr, Environment env, Globals globals) {
        Frame cframe = fr;
        if (exp != Compound.nil) {
            cframe = cframe.addBinding(new Binding(SymbolConstants.M, exp.car));
            exp = exp.cdr;
        } else return KStream.theEmptyStream;
        if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) return MatchPercentParam(exp.car, cframe, env, globals); else return KStream.theEmptyStream;
    }
    public Flowable MatchPercentParam(Sexp exp, Frame fr, Environment env, Globals globals) {
        Frame cframe = fr;
        Sexp matched = null;
        if ((matched = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.PercentParam)) != null) return MatchPercentParamArgs(((Compound)matched).cdr, cframe, env, globals); else return KStream.theEmptyStream;
    }
    public Flowable MatchPercentParamArgs(Compound exp, Frame cframe, Environment env, Globals globals) => MatchParamSegment(exp, exp, cframe, env, globals);
    /// <summary>
    /// Scans the argument list for a PercentMapVariableParams element. S0 is bound once to a
    /// SegmentAtom starting at isaved, and its end is moved forward in place as the scan advances.
    /// When a match is found, the frame's S0 therefore covers exactly the elements before it.
    /// </summary>
    public Flowable MatchParamSegment(Compound e, Compound isaved, Frame fr, Environment env, Globals globals) {
        Compound exp = e;
        Compound iseg = isaved;
        Frame cframe = fr;
        Flowable res = null;
        SegmentAtom gseg = new SegmentAtom(iseg, exp);
        cframe = cframe.addBinding(new Binding(SymbolConstants.S0, gseg));
        // At the first position that matches, the result is interleaved with a promise, call label
        // 8, that restarts the scan one element later. Later groups are produced only if more
        // solutions are asked for. The restart builds a fresh SegmentAtom, so the S0 already
        // returned is not moved.
        for (; exp != Compound.nil; exp = exp.cdr, gseg.setEnd(exp)) if ((res = MatchParamAt(exp, cframe, env, globals)) != KStream.theEmptyStream) return res.interleave(new GenericPromise((DelayedCallInterface)this, 8, new object[]{exp, iseg, fr, env, globals}));
        // Reached only when exp is nil. MatchParamAt then yields the empty stream, so a list
        // without a group fails to match.
        return MatchParamAt(exp, cframe, env, globals);
    }
    /// <summary>
    /// The element at exp must be a PercentMapVariableParams expression. For each frame that
    /// produces, call label 7 binds the remaining elements as S1.
    /// </summary>
    public Flowable MatchParamAt(Compound exp, Frame cframe, Environment env, Globals globals) {
        if (exp != Compound.nil) {
            Flowable result = MatchMapVariableParams(exp.car, cframe, env, globals);
            return result.flatmap(new GenericInternalFunction((DelayedCallInterface)this, 7, new object[]{exp.cdr, env, globals}));
        } else return KStream.theEmptyStream;
    }
    public Flowable MatchParamTail(Compound exp, Frame cframe, Environment env, Globals globals) => BindParamTail(exp, exp, cframe, env, globals);
    /// <summary>
    /// Binds S1 to everything after the group, through to the end of the list. This step never
    /// fails, and the assignment expression returns the extended frame.
    /// </summary>
    public Flowable BindParamTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(SymbolConstants.S1, new SegmentAtom(exp, Compound.nil)));
    /// <summary>
    /// Matches a PercentMapVariableParams element and binds all of its arguments, as one segment,
    /// to P.
    /// </summary>
    public Flowable MatchMapVariableParams(Sexp exp, Frame cframe, Environment env, Globals globals) {
        Sexp matched = null;
        if ((matched = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.PercentMapVariableParams)) != null) return MatchMapVariableParamsArgs(((Compound)matched).cdr, cframe, env, globals); else return KStream.theEmptyStream;
    }
    public Flowable MatchMapVariableParamsArgs(Compound exp, Frame cframe, Environment env, Globals globals) => BindMapVariableParams(exp, exp, cframe, env, globals);
    public Flowable BindMapVariableParams(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(SymbolConstants.P, new SegmentAtom(exp, Compound.nil)));
    /// <summary>
    /// Body of closure id 7, run with no arguments. It stores MtMap applied to SelfToMap in Temp.
    /// IsNull of Temp then chooses between returning Temp (1103) and BuildMappedCall (1104).
    /// </summary>
    public Flowable MapSelf(Environment env, Globals globals) {
        ((Sexp)env.defineVariable(SymbolConstants.Temp, env.lookupVariable(SymbolConstants.MtMap).apply(((Flowable)env.lookupVariable(SymbolConstants.SelfToMap)).crossCons(Compound.nil), null, globals))).forceAllSolutions();
        return env.lookupVariable(SymbolConstants.IsNull).apply(((Flowable)env.lookupVariable(SymbolConstants.Temp)).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1104, 1103, this, env, globals));
    }
    /// <summary>
    /// Builds the replacement call in three stages. It first settles the call target, then adjusts
    /// OriginalTypes, Params, RefParams and OutParams when their lengths disagree. Finally it maps
    /// the four lists in step through ConstantStream(11).
    /// </summary>
    public Flowable BuildMappedCall(Environment env, Globals globals) {
        ((Sexp)env.defineVariable(SymbolConstants.UseNewname, Globals.FALSE)).forceAllSolutions();
        ((Sexp)env.defineVariable(SymbolConstants.Newname, Compound.nil)).forceAllSolutions();
        // WithoutMap is set, by arm 1076, only through the StartsWithIdOrDot test on MethodRef
        // combined with MtLastMapStatus compared to NotMap in 1074.
        StartsWithIdOrDot(env, globals).flatmap(new ifinternalfunction(1074, 1073, this, env, globals)).flatmap(new ifinternalfunction(1076, 1075, this, env, globals)).forceAllSolutions();
        // Handles more types than parameters. Either AddDefaultArgs extends Params (1084), or
        // OriginalTypes is trimmed to len(Params) (1083, then 1078). StBuiltin on the handle takes
        // part in the choice.
        env.lookupVariable(SymbolConstants.GreaterThan).apply(((Flowable)env.lookupVariable(SymbolConstants.SegmentLength)).apply(((Flowable)env.lookupVariable(SymbolConstants.OriginalTypes)).crossCons(Compound.nil), null, globals).crossCons(((Flowable)env.lookupVariable(SymbolConstants.SegmentLength)).apply(((Flowable)env.lookupVariable(SymbolConstants.Params)).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1082, 1081, this, env, globals)).flatmap(new ifinternalfunction(1084, 1083, this, env, globals)).forceAllSolutions();
        // Handles more parameters than types. Either MoveExtraParams trims the parameter lists
        // (1096), or OriginalTypes is padded with ObjectMarker() (1095, then 1086). It reads the
        // lengths as the previous line left them.
        env.lookupVariable(SymbolConstants.GreaterThan).apply(((Flowable)env.lookupVariable(SymbolConstants.SegmentLength)).apply(((Flowable)env.lookupVariable(SymbolConstants.Params)).crossCons(Compound.nil), null, globals).crossCons(((Flowable)env.lookupVariable(SymbolConstants.SegmentLength)).apply(((Flowable)env.lookupVariable(SymbolConstants.OriginalTypes)).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1094, 1093, this, env, globals)).flatmap(new ifinternalfunction(1096, 1095, this, env, globals)).forceAllSolutions();
        // The target comes from UseNewname: 1098 gives Newname, 1097 gives Arrow over MethodRef
        // and WithoutMap. ConstantStream(11) takes one element from each of OriginalTypes, Params,
        // RefParams and OutParams per step, bound as OriginalType, Param, Ref and Outp. This is
        // why the lists were adjusted first.
        return env.lookupVariable(SymbolConstants.PercentCall).apply(env.lookupVariable(SymbolConstants.UseNewname).flatmap(new ifinternalfunction(1098, 1097, this, env, globals)).crossCons(((Flowable)env.lookupVariable(SymbolConstants.PercentParam)).apply(env.lookupVariable(SymbolConstants.MapSegment).apply(new ConstantStream(11, env, globals).crossCons(((Flowable)env.lookupVariable(SymbolConstants.OriginalTypes)).crossCons(((Flowable)env.lookupVariable(SymbolConstants.Params)).crossCons(((Flowable)env.lookupVariable(SymbolConstants.RefParams)).crossCons(((Flowable)env.lookupVariable(SymbolConstants.OutParams)).crossCons(Compound.nil))))), null, globals).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
    }
    /// <summary>
    /// Matcher for closure id 11. It needs exactly four arguments, bound in order to OriginalType,
    /// Param, Ref and Outp; any other count yields the empty stream.
    /// </summary>
    public Flowable MatchParamMapArgs(Compound exp, Environment env, Globals globals) {
        Frame result = PairFrame.nil;
        if (exp.Length() == 4) {
            result = result.addBinding(new Binding(SymbolConstants.OriginalType, exp.car));
            exp = exp.cdr;
            result = result.addBinding(new Binding(SymbolConstants.Param, exp.car));
            exp = exp.cdr;
            result = result.addBinding(new Binding(SymbolConstants.Ref, exp.car));
            exp = exp.cdr;
            result = result.addBinding(new Binding(SymbolConstants.Outp, exp.car));
            exp = exp.cdr;
            return result;
        } else return KStream.theEmptyStream;
    }
    /// <summary>
    /// Body of closure id 11. It converts Param, may wrap it for by-reference passing, and may then
    /// wrap it for out passing. Each step reads and rewrites Result, so the order fixes the
    /// nesting: PercentOutParam goes outside PercentRefParam, which goes outside the converted
    /// value.
    /// </summary>
    public Flowable MapParam(Environment env, Globals globals) {
        ((Sexp)env.defineVariable(SymbolConstants.Result, ConvertParam(env, globals))).forceAllSolutions();
        WrapRefParam(env, globals).forceAllSolutions();
        // Outp is compared with TrueFlag, and arm 1102 adds the PercentOutParam wrapper.
        env.lookupVariable(SymbolConstants.IsEqual).apply(((Flowable)env.lookupVariable(SymbolConstants.Outp)).crossCons(((Sexp)Markers.TrueFlag).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1102, 1101, this, env, globals)).forceAllSolutions();
        return env.lookupVariable(SymbolConstants.Result);
    }
    /// <summary>
    /// Pairs OriginalType with Ref in an ExpressionPair and matches it. The array case is tried
    /// first, because the plain ref pattern accepts any type with TrueFlag and would also match an
    /// array type.
    /// </summary>
    public Flowable WrapRefParam(Environment env, Globals globals) {
        Sexp exp = env.lookupVariable(SymbolConstants.ExpressionPair).apply(((Flowable)env.lookupVariable(SymbolConstants.OriginalType)).crossCons(((Flowable)env.lookupVariable(SymbolConstants.Ref)).crossCons(Compound.nil)), null, globals).getHead();
        Flowable result = null;
        Frame cframe = PairFrame.nil;
        if ((result = MatchArrayRefPair(exp, cframe, env, globals)) != KStream.theEmptyStream) {
            env = env.adjoin(result.getHead());
            // Array ref: Result becomes PercentRefParam(PercentValInArray(PercentParen(Result,
            // DefaultValue))).
            return env.setVariable(SymbolConstants.Result, env.lookupVariable(SymbolConstants.PercentRefParam).apply(env.lookupVariable(SymbolConstants.PercentValInArray).apply(env.lookupVariable(SymbolConstants.PercentParen).apply(((Flowable)env.lookupVariable(SymbolConstants.Result)).crossCons(((Sexp)Markers.DefaultValue).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals));
        } else if ((result = MatchRefPair(exp, cframe, env, globals)) != KStream.theEmptyStream) {
            env = env.adjoin(result.getHead());
            // Plain ref: Result is wrapped once in PercentRefParam.
            return env.setVariable(SymbolConstants.Result, env.lookupVariable(SymbolConstants.PercentRefParam).apply(((Flowable)env.lookupVariable(SymbolConstants.Result)).crossCons(Compound.nil), null, globals));
        } else {
            result = PairFrame.nil;
            // Ref is not TrueFlag: nil is returned and Result stays as ConvertParam left it.
            return Compound.nil;
        }
    }
    public Flowable MatchRefPair(Sexp exp, Frame cframe, Environment env, Globals globals) {
        Sexp matched = null;
        if ((matched = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.ExpressionPair)) != null) return MatchRefPairArgs(((Compound)matched).cdr, cframe, env, globals); else return KStream.theEmptyStream;
    }
    /// <summary>
    /// Needs exactly two arguments: the type, bound to TheType, and a second one that must equal
    /// TrueFlag.
    /// </summary>
    public Flowable MatchRefPairArgs(Compound exp, Frame fr, Environment env, Globals globals) {
        Frame cframe = fr;
        if (exp.Length() == 2) {
            cframe = cframe.addBinding(new Binding(SymbolConstants.TheType, exp.car));
            exp = exp.cdr;
            if (!(exp.car.equalp((Sexp)Markers.TrueFlag))) return KStream.theEmptyStream;
            exp = exp.cdr;
            return cframe;
        } else return KStream.theEmptyStream;
    }
    public Flowable MatchArrayRefPair(Sexp exp, Frame cframe, Environment env, Globals globals) {
        Sexp matched = null;
        if ((matched = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.ExpressionPair)) != null) return MatchArrayRefPairArgs(((Compound)matched).cdr, cframe, env, globals); else return KStream.theEmptyStream;
    }
    /// <summary>
    /// The first argument must be an ArrayMarker expression. For each frame that produces, call
    /// label 6 checks the rest of the pair.
    /// </summary>
    public Flowable MatchArrayRefPairArgs(Compound exp, Frame cframe, Environment env, Globals globals) {
        if (exp != Compound.nil) {
            Flowable result = MatchArrayMarker(exp.car, cframe, env, globals);
            return result.flatmap(new GenericInternalFunction((DelayedCallInterface)this, 6, new object[]{exp.cdr, env, globals}));
        } else return KStream.theEmptyStream;
    }
    /// <summary>
    /// The rest must be exactly one element, equal to TrueFlag.
    /// </summary>
    public Flowable MatchArrayRefPairTail(Compound exp, Frame cframe, Environment env, Globals globals) {
        if ((exp != Compound.nil) && (exp.cdr == Compound.nil) && (exp.car.equalp((Sexp)Markers.TrueFlag))) return cframe; else return KStream.theEmptyStream;
    }
    public Flowable MatchArrayMarker(Sexp exp, Frame cframe, Environment env, Globals globals) {
        Sexp matched = null;
        if ((matched = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.ArrayMarker)) != null) return MatchArrayMarkerArgs(((Compound)matched).cdr, cframe, env, globals); else return KStream.theEmptyStream;
    }
    /// <summary>
    /// ArrayMarker takes exactly two arguments, bound to AType and Dims.
    /// </summary>
    public Flowable MatchArrayMarkerArgs(Compound exp, Frame fr, Environment env, Globals globals) {
        Frame cframe = fr;
        if (exp.Length() == 2) {
            cframe = cframe.addBinding(new Binding(SymbolConstants.AType, exp.car));
            exp = exp.cdr;
            cframe = cframe.addBinding(new Binding(SymbolConstants.Dims, exp.car));
            exp = exp.cdr;
            return cframe;
        } else return KStream.theEmptyStream;
    }
    /// <summary>
    /// Chooses a conversion by the shape of Param, testing CastMarker, RefMarker and
    /// MapVariableParams in that order. Anything else is forced to OriginalType.
    /// </summary>
    public Flowable ConvertParam(Environment env, Globals globals) {
        Sexp exp = env.lookupVariable(SymbolConstants.Param).getHead();
        Flowable result = null;
        Frame cframe = PairFrame.nil;
        if ((result = MatchCastMarker(exp, cframe, env, globals)) != KStream.theEmptyStream) {
            env = env.adjoin(result.getHead());
            // CastMarker: Param goes to Arrow as it is, with no ForceType.
            return env.lookupVariable(SymbolConstants.Arrow).apply(((Flowable)env.lookupVariable(SymbolConstants.Param)).crossCons(Compound.nil), null, globals);
        } else if ((result = MatchRefMarker(exp, cframe, env, globals)) != KStream.theEmptyStream) {
            env = env.adjoin(result.getHead());
            // RefMarker: Ref compared with TrueFlag picks between Arrow of the inner XVariable
            // (1100) and forcing the whole Param (1099).
            return env.lookupVariable(SymbolConstants.IsEqual).apply(((Flowable)env.lookupVariable(SymbolConstants.Ref)).crossCons(((Sexp)Markers.TrueFlag).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1100, 1099, this, env, globals));
        } else if ((result = MatchMapVariableParamsMarker(exp, cframe, env, globals)) != KStream.theEmptyStream) {
            env = env.adjoin(result.getHead());
            // MapVariableParams: each inner parameter in Ps is forced to the same OriginalType
            // through ConstantStream(12), which captures this environment. The results are
            // regrouped under PercentMapVariableParams so that FlattenVariableParams can splice
            // them in later.
            return env.lookupVariable(SymbolConstants.PercentMapVariableParams).apply(env.lookupVariable(SymbolConstants.MapSegment).apply(new ConstantStream(12, env, globals).crossCons(((Flowable)env.lookupVariable(SymbolConstants.Ps)).crossCons(Compound.nil)), null, globals).crossAppend(Compound.nil), null, globals);
        } else {
            result = PairFrame.nil;
            env = env.adjoin(result.getHead());
            // Adjoining the empty frame adds no bindings. This fallthrough forces Param to
            // OriginalType.
            return env.lookupVariable(SymbolConstants.ForceType).apply(((Flowable)env.lookupVariable(SymbolConstants.OriginalType)).crossCons(env.lookupVariable(SymbolConstants.Param).crossCons(Compound.nil)), null, globals);
        }
    }
    /// <summary>
    /// Matcher for closure id 12. It needs exactly one argument, bound to P, which
    /// ForceVariableParam then forces to OriginalType.
    /// </summary>
    public Flowable MatchVariableParamArgs(Compound exp, Environment env, Globals globals) {
        Frame result = PairFrame.nil;
        if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
            result = result.addBinding(new Binding(SymbolConstants.P, exp.car));
            return result;
        } else return KStream.theEmptyStream;
    }
    public Flowable ForceVariableParam(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.ForceType).apply(((Flowable)env.lookupVariable(SymbolConstants.OriginalType)).crossCons(env.lookupVariable(SymbolConstants.P).crossCons(Compound.nil)), null, globals);
    /// <summary>
    /// Matches MapVariableParams and binds all of its arguments, as one segment, to Ps.
    /// </summary>
    public Flowable MatchMapVariableParamsMarker(Sexp exp, Frame cframe, Environment env, Globals globals) {
        Sexp matched = null;
        if ((matched = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.MapVariableParams)) != null) return MatchVariableParamsArgs(((Compound)matched).cdr, cframe, env, globals); else return KStream.theEmptyStream;
    }
    public Flowable MatchVariableParamsArgs(Compound exp, Frame cframe, Environment env, Globals globals) => BindVariableParams(exp, exp, cframe, env, globals);
    public Flowable BindVariableParams(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(SymbolConstants.Ps, new SegmentAtom(exp, Compound.nil)));
    public Flowable MatchRefMarker(Sexp exp, Frame cframe, Environment env, Globals globals) {
        Sexp matched = null;
        if ((matched = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.RefMarker)) != null) return MatchRefMarkerArgs(((Compound)matched).cdr, cframe, env, globals); else return KStream.theEmptyStream;
    }
    /// <summary>
    /// RefMarker takes exactly one argument, bound to XVariable.
    /// </summary>
    public Flowable MatchRefMarkerArgs(Compound exp, Frame cframe, Environment env, Globals globals) {
        if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
            cframe = cframe.addBinding(new Binding(SymbolConstants.XVariable, exp.car));
            return cframe;
        } else return KStream.theEmptyStream;
    }
    /// <summary>
    /// CastMarker matches with any number of arguments, all bound to S1.
    /// </summary>
    public Flowable MatchCastMarker(Sexp exp, Frame cframe, Environment env, Globals globals) {
        Sexp matched = null;
        if ((matched = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.CastMarker)) != null) return MatchCastMarkerArgs(((Compound)matched).cdr, cframe, env, globals); else return KStream.theEmptyStream;
    }
    public Flowable MatchCastMarkerArgs(Compound exp, Frame cframe, Environment env, Globals globals) => BindCastTail(exp, exp, cframe, env, globals);
    public Flowable BindCastTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(SymbolConstants.S1, new SegmentAtom(exp, Compound.nil)));
    /// <summary>
    /// Used when there are more parameters than original types. It queues a ParamsMovedLog warning
    /// that includes AstToString of MethodRef and ParamsMovedText. It then cuts Params with
    /// SegmentNthFirst using len(OriginalTypes).
    /// </summary>
    public Flowable MoveExtraParams(Environment env, Globals globals) {
        MUtils.the_sexecuting(SymbolConstants.AddPreStats, env.lookupVariable(SymbolConstants.StatementsControl)).apply(env.lookupVariable(SymbolConstants.PrintWarning).apply(((Flowable)env.lookupVariable(SymbolConstants.ParamsMovedLog)).crossCons(((Flowable)env.lookupVariable(SymbolConstants.AstToString)).apply(env.lookupVariable(SymbolConstants.MethodRef).crossCons(Compound.nil), null, globals).crossCons(((Sexp)Markers.ParamsMovedText).crossCons(Compound.nil))), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
        env.setVariable(SymbolConstants.Params, env.lookupVariable(SymbolConstants.SegmentNthFirst).apply(((Flowable)env.lookupVariable(SymbolConstants.SegmentLength)).apply(((Flowable)env.lookupVariable(SymbolConstants.OriginalTypes)).crossCons(Compound.nil), null, globals).crossCons(((Flowable)env.lookupVariable(SymbolConstants.Params)).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
        // RefParams and OutParams are cut using the new len(Params), which is why Params is
        // shortened first.
        env.setVariable(SymbolConstants.RefParams, env.lookupVariable(SymbolConstants.SegmentNthFirst).apply(((Flowable)env.lookupVariable(SymbolConstants.SegmentLength)).apply(((Flowable)env.lookupVariable(SymbolConstants.Params)).crossCons(Compound.nil), null, globals).crossCons(((Flowable)env.lookupVariable(SymbolConstants.RefParams)).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
        return env.setVariable(SymbolConstants.OutParams, env.lookupVariable(SymbolConstants.SegmentNthFirst).apply(((Flowable)env.lookupVariable(SymbolConstants.SegmentLength)).apply(((Flowable)env.lookupVariable(SymbolConstants.Params)).crossCons(Compound.nil), null, globals).crossCons(((Flowable)env.lookupVariable(SymbolConstants.OutParams)).crossCons(Compound.nil)), null, globals));
    }
    /// <summary>
    /// Matcher for closure id 10. It takes one argument, bound to XVariable, which ExtraTypeValue
    /// ignores when returning ObjectMarker().
    /// </summary>
    public Flowable MatchExtraTypeArgs(Compound exp, Environment env, Globals globals) {
        Frame result = PairFrame.nil;
        if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
            result = result.addBinding(new Binding(SymbolConstants.XVariable, exp.car));
            return result;
        } else return KStream.theEmptyStream;
    }
    public Flowable ExtraTypeValue(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.ObjectMarker).apply(Compound.nil, null, globals);
    /// <summary>
    /// Used when OriginalTypes is longer than Params. GetDefaultArgs receives Params,
    /// OriginalTypes, the StGetNamesParams result for the handle and the CalcHandle result, and its
    /// value replaces Params. RefParams and OutParams are then extended with DefaultValue entries
    /// through ConstantStream(8) and ConstantStream(9).
    /// </summary>
    public Flowable AddDefaultArgs(Environment env, Globals globals) {
        env.setVariable(SymbolConstants.Params, env.lookupVariable(SymbolConstants.GetDefaultArgs).apply(((Flowable)env.lookupVariable(SymbolConstants.Params)).crossCons(((Flowable)env.lookupVariable(SymbolConstants.OriginalTypes)).crossCons(((Flowable)env.lookupVariable(SymbolConstants.StGetNamesParams)).apply(MUtils.the_sexecuting(SymbolConstants.GetHandle, env.lookupVariable(SymbolConstants.MethodRef)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(MUtils.the_sexecuting(SymbolConstants.CalcHandle, env.lookupVariable(SymbolConstants.MethodRef)).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals)).forceAllSolutions();
        // The count given to SegmentNthRest is len(RefParams) read before RefParams is replaced,
        // and Params is the list just updated. Each element it yields becomes one appended
        // DefaultValue.
        env.setVariable(SymbolConstants.RefParams, env.lookupVariable(SymbolConstants.Segment).apply(((Flowable)env.lookupVariable(SymbolConstants.RefParams)).crossAppend(env.lookupVariable(SymbolConstants.MapSegment).apply(new ConstantStream(8, env, globals).crossCons(((Flowable)env.lookupVariable(SymbolConstants.SegmentNthRest)).apply(((Flowable)env.lookupVariable(SymbolConstants.SegmentLength)).apply(((Flowable)env.lookupVariable(SymbolConstants.RefParams)).crossCons(Compound.nil), null, globals).crossCons(((Flowable)env.lookupVariable(SymbolConstants.Params)).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossAppend(Compound.nil)), null, globals)).forceAllSolutions();
        return env.setVariable(SymbolConstants.OutParams, env.lookupVariable(SymbolConstants.Segment).apply(((Flowable)env.lookupVariable(SymbolConstants.OutParams)).crossAppend(env.lookupVariable(SymbolConstants.MapSegment).apply(new ConstantStream(9, env, globals).crossCons(((Flowable)env.lookupVariable(SymbolConstants.SegmentNthRest)).apply(((Flowable)env.lookupVariable(SymbolConstants.SegmentLength)).apply(((Flowable)env.lookupVariable(SymbolConstants.OutParams)).crossCons(Compound.nil), null, globals).crossCons(((Flowable)env.lookupVariable(SymbolConstants.Params)).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossAppend(Compound.nil)), null, globals));
    }
    /// <summary>
    /// Matcher for closure id 9. It takes one argument, bound to XVariable and ignored by
    /// OutDefaultValue.
    /// </summary>
    public Flowable MatchOutDefaultArgs(Compound exp, Environment env, Globals globals) {
        Frame result = PairFrame.nil;
        if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
            result = result.addBinding(new Binding(SymbolConstants.XVariable, exp.car));
            return result;
        } else return KStream.theEmptyStream;
    }
    public Flowable OutDefaultValue(Environment env, Globals globals) => (Sexp)Markers.DefaultValue;
    /// <summary>
    /// Matcher for closure id 8. It takes one argument, bound to XVariable and ignored by
    /// RefDefaultValue.
    /// </summary>
    public Flowable MatchRefDefaultArgs(Compound exp, Environment env, Globals globals) {
        Frame result = PairFrame.nil;
        if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
            result = result.addBinding(new Binding(SymbolConstants.XVariable, exp.car));
            return result;
        } else return KStream.theEmptyStream;
    }
    public Flowable RefDefaultValue(Environment env, Globals globals) => (Sexp)Markers.DefaultValue;
    /// <summary>
    /// Returns TRUE when MethodRef's head is an expression whose first element is IdMarker or
    /// DotMarker, either bare or as the expression of a typed expression, and FALSE otherwise. Only
    /// whether a frame exists matters; the bindings are dropped.
    /// </summary>
    public Flowable StartsWithIdOrDot(Environment env, Globals globals) {
        Sexp exp = env.lookupVariable(SymbolConstants.MethodRef).getHead();
        Flowable result = null;
        Frame cframe = PairFrame.nil;
        if ((result = MatchIdOrDotExpression(exp, cframe, env, globals)) != KStream.theEmptyStream) return Globals.TRUE; else {
            result =PairFrame.nil;
            return Globals.FALSE;
        }
    }
    public Flowable MatchIdOrDotExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
        Sexp matched = null;
        if ((matched = WfeHelper.wfeCheckExpression(exp)) != null) return MatchIdOrDotHead((Compound)matched, cframe, env, globals); else return KStream.theEmptyStream;
    }
    /// <summary>
    /// The first element goes to MatchIdOrDot, and call label 5 then binds the rest to Rest for
    /// each frame produced.
    /// </summary>
    public Flowable MatchIdOrDotHead(Compound exp, Frame cframe, Environment env, Globals globals) {
        if (exp != Compound.nil) {
            Flowable acc = MatchIdOrDot(exp.car, cframe, env, globals);
            return acc.flatmap(new GenericInternalFunction((DelayedCallInterface)this, 5, new object[]{exp.cdr, env, globals}));
        } else return KStream.theEmptyStream;
    }
    public Flowable MatchIdOrDotTail(Compound exp, Frame cframe, Environment env, Globals globals) => BindIdOrDotTail(exp, exp, cframe, env, globals);
    public Flowable BindIdOrDotTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(SymbolConstants.Rest, new SegmentAtom(exp, Compound.nil)));
    /// <summary>
    /// Tries IdMarker first and interleaves a promise, call label 4, for DotMarker, so both
    /// alternatives form one lazy stream.
    /// </summary>
    public Flowable MatchIdOrDot(Sexp exp, Frame cframe, Environment env, Globals globals) {
        Frame cframe1 = cframe;
        Flowable cassoc = null;
        cassoc = MatchId(exp, cframe, env, globals);
        return cassoc.interleave(new GenericPromise((DelayedCallInterface)this, 4, new object[]{exp, cframe1, env, globals}));
    }
    public Flowable MatchDot(Sexp exp, Frame cframe, Environment env, Globals globals) {
        if (!(exp.equalp(SymbolConstants.DotMarker))) if (!exp.typedExpressionp() || !exp.getExpression().equalp(SymbolConstants.DotMarker)) return KStream.theEmptyStream;
        return cframe;
    }
    /// <summary>
    /// Accepts IdMarker itself or a typed expression wrapping it. It returns the frame unchanged,
    /// since nothing is bound.
    /// </summary>
    public Flowable MatchId(Sexp exp, Frame cframe, Environment env, Globals globals) {
        if (!(exp.equalp(SymbolConstants.IdMarker))) if (!exp.typedExpressionp() || !exp.getExpression().equalp(SymbolConstants.IdMarker)) return KStream.theEmptyStream;
        return cframe;
    }
    /// <summary>
    /// Call label 3. A symbolic value cannot be decided and raises UnknownErrorException. FALSE
    /// triggers StIsVariable on the CalcHandle result, which is checked again through label 2. Any
    /// other value is returned as the answer.
    /// </summary>
    public Flowable CheckVariableFunction(Sexp arg, Environment env, Globals globals) {
        if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
        if (arg == Globals.FALSE) return env.lookupVariable(SymbolConstants.StIsVariable).apply(MUtils.the_sexecuting(SymbolConstants.CalcHandle, env.lookupVariable(SymbolConstants.MethodRef)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).flatmap(new GenericInternalFunction((DelayedCallInterface)this, 2, new object[]{env, globals}));
        else return arg;
    }
    /// <summary>
    /// Call label 2. It applies the same symbolic guard and otherwise returns its argument, so
    /// FALSE stays FALSE and any other value passes through.
    /// </summary>
    public Flowable CheckCondition(Sexp arg, Environment env, Globals globals) {
        if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
        if (arg == Globals.FALSE) return Globals.FALSE;
        else return arg;
    }
    /// <summary>
    /// Returns TRUE only when MethodRef's head has functor IdMarker and exactly one argument.
    /// </summary>
    public Flowable IsIdCall(Environment env, Globals globals) {
        Sexp exp = env.lookupVariable(SymbolConstants.MethodRef).getHead();
        Flowable result = null;
        Frame cframe = PairFrame.nil;
        if ((result = MatchIdCall(exp, cframe, env, globals)) != KStream.theEmptyStream) return Globals.TRUE; else {
            result =PairFrame.nil;
            return Globals.FALSE;
        }
    }
    public Flowable MatchIdCall(Sexp exp, Frame cframe, Environment env, Globals globals) {
        Sexp matched = null;
        if ((matched = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.IdMarker)) != null) return MatchIdCallArgs(((Compound)matched).cdr, cframe, env, globals); else return KStream.theEmptyStream;
    }
    public Flowable MatchIdCallArgs(Compound exp, Frame cframe, Environment env, Globals globals) {
        if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) return cframe; else return KStream.theEmptyStream;
    }
    /// <summary>
    /// Only an error whose type equals quoted NotFound is absorbed; any other
    /// UserThrownKablokException is rethrown unchanged. The absorbed error goes to
    /// ConstantStream(5) through KCatchInternalFunction, and that closure's body produces
    /// Unresolved() values in place of the types.
    /// </summary>
    public Flowable HandleOriginalTypesError(UserThrownKablokException c, Environment env, Globals globals) {
        if (IsOriginalTypesNotFound(c.type, PairFrame.nil, env, globals) == KStream.theEmptyStream) throw c;
        return new ConstantStream(5, env, globals).flatmap(new KCatchInternalFunction(c, globals));
    }
    /// <summary>
    /// Matcher for closure id 5. It takes one argument, bound to FailingSeg and not used further.
    /// </summary>
    public Flowable MatchFailingSegArgs(Compound exp, Environment env, Globals globals) {
        Frame result = PairFrame.nil;
        if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
            result = result.addBinding(new Binding(SymbolConstants.FailingSeg, exp.car));
            return result;
        } else return KStream.theEmptyStream;
    }
    /// <summary>
    /// Calls SegmentIterate with ConstantStream(6), TrueFlag and len(Params). ConstantStream(6)
    /// returns Unresolved() whatever index it is given, so the produced types depend only on the
    /// parameter count.
    /// </summary>
    public Flowable UnresolvedTypes(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.SegmentIterate).apply(new ConstantStream(6, env, globals).crossCons(((Sexp)Markers.TrueFlag).crossCons(env.lookupVariable(SymbolConstants.SegmentLength).apply(env.lookupVariable(SymbolConstants.Params).crossCons(Compound.nil), null, globals).crossCons(Compound.nil))), null, globals);
    public Flowable MatchIterationArgs(Compound exp, Environment env, Globals globals) {
        Frame result = PairFrame.nil;
        if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
            result = result.addBinding(new Binding(SymbolConstants.I, exp.car));
            return result;
        } else return KStream.theEmptyStream;
    }
    public Flowable UnresolvedValue(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.Unresolved).apply(Compound.nil, null, globals);
    /// <summary>
    /// Walks the type stream lazily. An empty or single-element result is returned directly.
    /// Otherwise the head is interleaved with a promise, call label 1, that takes the tail under
    /// the same NotFound handler, because forcing later elements can raise the error after
    /// GetOriginalTypes has returned.
    /// </summary>
    public Flowable ContinueOriginalTypes(Flowable result, Environment env, Globals globals) {
        if ((result == KStream.theEmptyStream) || result.isSingletonStream()) return result;
        else {
            Sexp subresult = result.getHead();
            return subresult.interleave(new GenericPromise((DelayedCallInterface)this, 1, new object[]{result, env, globals}));
        }
    }
    /// <summary>
    /// Calls StGetOriginalParamTypes on the GetHandle result of MethodRef. The catch block sets
    /// throwresult, so ContinueOriginalTypes runs only when the call returned normally.
    /// </summary>
    public Flowable GetOriginalTypes(Environment env, Globals globals) {
        Flowable result = null;
        Flowable throwresult = null;
        try {
            result = env.lookupVariable(SymbolConstants.StGetOriginalParamTypes).apply(MUtils.the_sexecuting(SymbolConstants.GetHandle, env.lookupVariable(SymbolConstants.MethodRef)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals);
        } catch (UserThrownKablokException c) {
            throwresult = HandleOriginalTypesError(c, env, globals);
        }
        if (throwresult == null) throwresult = ContinueOriginalTypes(result, env, globals);
        return throwresult;
    }
    /// <summary>
    /// Returns the given frame when the error type equals QuotedAtom(NotFound), and the empty
    /// stream otherwise. Callers use it only as a yes/no test.
    /// </summary>
    public Flowable IsOriginalTypesNotFound(Sexp e, Frame fr, Environment env, Globals globals) {
        Sexp exp = e;
        Frame cframe = fr;
        Flowable result = null;
        if (!(exp.equalp(new QuotedAtom(SymbolConstants.NotFound)))) return KStream.theEmptyStream;
        else {
            result = cframe;
            return result;
        }
    }
    public Flowable MatchOutParamArgs(Compound exp, Environment env, Globals globals) {
        Frame result = PairFrame.nil;
        if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
            result = result.addBinding(new Binding(SymbolConstants.XVariable, exp.car));
            return result;
        } else return KStream.theEmptyStream;
    }
    public Flowable OutParamValue(Environment env, Globals globals) => (Sexp)Markers.DefaultValue;
    public Flowable MatchRefParamArgs(Compound exp, Environment env, Globals globals) {
        Frame result = PairFrame.nil;
        if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
            result = result.addBinding(new Binding(SymbolConstants.XVariable, exp.car));
            return result;
        } else return KStream.theEmptyStream;
    }
    public Flowable RefParamValue(Environment env, Globals globals) => (Sexp)Markers.DefaultValue;
    /// <summary>
    /// Body of closure id 0. It evaluates GetExpType on MethodRef with the same NotFound handling
    /// used for the original types.
    /// </summary>
    public Flowable ExpTypeBody(Environment env, Globals globals) => GetExpTypeSafely(env, globals);
    /// <summary>
    /// Works like HandleOriginalTypesError for GetExpType. Errors other than NotFound are rethrown,
    /// and NotFound errors go to ConstantStream(1), whose body returns Unresolved().
    /// </summary>
    public Flowable HandleExpTypeError(UserThrownKablokException c, Environment env, Globals globals) {
        if (IsExpTypeNotFound(c.type, PairFrame.nil, env, globals) == KStream.theEmptyStream) throw c;
        return new ConstantStream(1, env, globals).flatmap(new KCatchInternalFunction(c, globals));
    }
    public Flowable MatchFailedSegArgs(Compound exp, Environment env, Globals globals) {
        Frame result = PairFrame.nil;
        if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
            result = result.addBinding(new Binding(SymbolConstants.FailedSeg, exp.car));
            return result;
        } else return KStream.theEmptyStream;
    }
    public Flowable UnresolvedExpType(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.Unresolved).apply(Compound.nil, null, globals);
    /// <summary>
    /// Same lazy walk as ContinueOriginalTypes, but it resumes through call label 0 so the tail
    /// stays guarded by HandleExpTypeError.
    /// </summary>
    public Flowable ContinueExpType(Flowable result, Environment env, Globals globals) {
        if ((result == KStream.theEmptyStream) || result.isSingletonStream()) return result;
        else {
            Sexp subresult = result.getHead();
            return subresult.interleave(new GenericPromise((DelayedCallInterface)this, 0, new object[]{result, env, globals}));
        }
    }
    public Flowable GetExpTypeSafely(Environment env, Globals globals) {
        Flowable result = null;
        Flowable throwresult = null;
        try {
            result = MUtils.the_sexecuting(SymbolConstants.GetExpType, env.lookupVariable(SymbolConstants.MethodRef)).apply(Compound.nil, null, globals);
        } catch (UserThrownKablokException c) {
            throwresult = HandleExpTypeError(c, env, globals);
        }
        if (throwresult == null) throwresult = ContinueExpType(result, env, globals);
        return throwresult;
    }
    public Flowable IsExpTypeNotFound(Sexp e, Frame fr, Environment env, Globals globals) {
        Sexp exp = e;
        Frame cframe = fr;
        Flowable result = null;
        if (!(exp.equalp(new QuotedAtom(SymbolConstants.NotFound)))) return KStream.theEmptyStream;
        else {
            result = cframe;
            return result;
        }
    }


    /// <summary>
    /// Resumes work deferred through GenericPromise and GenericInternalFunction. The layout of
    /// state is fixed at each creation site. Labels 0 and 1 get {stream, env, globals}; 2 and 3 get
    /// {env, globals}; 4 gets {exp, frame, env, globals}; 5 to 7 get {rest, env, globals}, with arg
    /// being the frame matched so far; 8 gets {position, start, frame, env, globals}.
    /// </summary>
    public override Flowable call(int label, object[] state, Sexp arg) {
        Flowable result = null;
        switch (label) {
        case 0:
            Flowable tailResult = null;
            Flowable throwresult = null;
            // The tail is taken inside try, so an error raised while forcing it gets the same
            // NotFound handling as the first element did.
            try {
                tailResult = ((Flowable)state[0]).tail();
            } catch (UserThrownKablokException c) {
                throwresult = HandleExpTypeError(c, (Environment)state[1], (Globals)state[2]);
            }
            if (throwresult == null) throwresult = ContinueExpType(tailResult, (Environment)state[1],
                                                        (Globals)state[2]);
            result = throwresult;
            break;
        case 1:
            Flowable tailResult1 = null;
            Flowable throwresult1 = null;
            try {
                tailResult1 = ((Flowable)state[0]).tail();
            } catch (UserThrownKablokException c) {
                throwresult1 = HandleOriginalTypesError(c, (Environment)state[1], (Globals)state[2]);
            }
            if (throwresult1 == null) throwresult1 = ContinueOriginalTypes(tailResult1, (Environment)state[1], (Globals)state[2]);
            result = throwresult1;
            break;
        case 2:result = 
                CheckCondition(arg, (Environment)state[0], (Globals)state[1]); break;
        case 3:result = CheckVariableFunction(arg, (Environment)state[0], (Globals)state[1]); break;
        // Promise from MatchIdOrDot: the DotMarker alternative, tested against the original frame.
        case 4:result = MatchDot((Sexp)state[0], (Frame)state[1], (Environment)state[2],
                              (Globals)state[3]); break;
        case 5:result = MatchIdOrDotTail((Compound)state[0], (Frame)arg, (Environment)state[1],
                             (Globals)state[2]); break;
        case 6:result = MatchArrayRefPairTail((Compound)state[0], (Frame)arg, (Environment)state[1],
                             (Globals)state[2]); break;
        case 7:result = MatchParamTail((Compound)state[0], (Frame)arg, (Environment)state[1],
                             (Globals)state[2]); break;
        // Restarts the scan one element after the earlier match and keeps the original start, so
        // S0 of a later match also begins at the first argument and includes the earlier group.
        case 8:result = MatchParamSegment(((Compound)state[0]).cdr, ((Compound)state[1]), (Frame)state[2],
                              (Environment)state[3], (Globals)state[4]); break;
        }
        return result;
    }
    /// <summary>
    /// Selects the body that apply runs; it is fixed at construction.
    /// </summary>
    int closureid = 0;
    /// <summary>
    /// The environment goes to the base ClosureAtom and becomes env in apply. The globals argument
    /// is not stored.
    /// </summary>
    public ConstantStream(int cid, Environment env, Globals globals): base(env) {
        closureid = cid;
    }
    /// <summary>
    /// For each closure id, apply first matches args into a frame, then runs the body in env
    /// extended by that frame. Ids 0 and 7 accept only an empty argument list.
    /// </summary>
    public override Flowable apply(Compound args, Flowable exp, Globals globals) {
        Flowable result = null;
        Flowable crameAdded = null;
        switch (closureid) {
        case 12:
            crameAdded = MatchVariableParamArgs(args, env, globals);
            if (crameAdded != KStream.theEmptyStream)
                result = ForceVariableParam(env.adjoin(crameAdded.getHead()), globals);
            break;
        case 11:
            crameAdded = MatchParamMapArgs(args, env, globals);
            if (crameAdded != KStream.theEmptyStream)
                result = MapParam(env.adjoin(crameAdded.getHead()), globals);
            break;
        case 10:
            crameAdded = MatchExtraTypeArgs(args, env, globals);
            if (crameAdded != KStream.theEmptyStream)
                result = ExtraTypeValue(env.adjoin(crameAdded.getHead()), globals);
            break;
        case 9:
            crameAdded = MatchOutDefaultArgs(args, env, globals);
            if (crameAdded != KStream.theEmptyStream)
                result = OutDefaultValue(env.adjoin(crameAdded.getHead()), globals);
            break;
        case 8:
            crameAdded = MatchRefDefaultArgs(args, env, globals);
            if (crameAdded != KStream.theEmptyStream)
                result = RefDefaultValue(env.adjoin(crameAdded.getHead()), globals);
            break;
        case 7:
            if (args == Compound.nil) {
                crameAdded = PairFrame.nil;
                result = MapSelf(env.adjoin(crameAdded.getHead()), globals);
            } else crameAdded = KStream.theEmptyStream;
            break;
        case 6:
            crameAdded = MatchIterationArgs(args, env, globals);
            if (crameAdded != KStream.theEmptyStream)
                result = UnresolvedValue(env.adjoin(crameAdded.getHead()), globals);
            break;
        case 5:
            crameAdded = MatchFailingSegArgs(args, env, globals);
            if (crameAdded != KStream.theEmptyStream)
                result = UnresolvedTypes(env.adjoin(crameAdded.getHead()), globals);
            break;
        case 4:
            crameAdded = MatchOutParamArgs(args, env, globals);
            if (crameAdded != KStream.theEmptyStream)
                result = OutParamValue(env.adjoin(crameAdded.getHead()), globals);
            break;
        case 3:
            crameAdded = MatchRefParamArgs(args, env, globals);
            if (crameAdded != KStream.theEmptyStream)
                result = RefParamValue(env.adjoin(crameAdded.getHead()), globals);
            break;
        case 1:
            crameAdded = MatchFailedSegArgs(args, env, globals);
            if (crameAdded != KStream.theEmptyStream)
                result = UnresolvedExpType(env.adjoin(crameAdded.getHead()), globals);
            break;
        case 2:
            crameAdded = MatchEntryArgs(args, env, globals);
            if (crameAdded != KStream.theEmptyStream)
                result = MapCall(env.adjoin(crameAdded.getHead()), globals);
            break;
        case 0:
            if (args == Compound.nil) {
                crameAdded = PairFrame.nil;
                result = ExpTypeBody(env.adjoin(crameAdded.getHead()), globals);
            } else crameAdded = KStream.theEmptyStream;
            break;
        }
        // Runs only when the arguments did not match. If exp is _close_with_period_, the result is
        // the empty stream; any other SymbolAtom is returned as the result; any other exp raises
        // OutOfTheLanguageException.
        if (crameAdded == KStream.theEmptyStream)
            if (exp == SymbolAtom._close_with_period_)
                result = KStream.theEmptyStream;
            else if (exp is SymbolAtom)
                result = exp;
            else throw new OutOfTheLanguageException(exp);
        return result;
    }
}
