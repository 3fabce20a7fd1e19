/*
 * Supplies the branch bodies and the expression-walking entry points for a matcher closure built
 * on the Kablok stream runtime. ifmethod maps an integer label to one branch body. Each body reads
 * variables from env, calls closures stored there, and returns a Flowable. Labels come in adjacent
 * pairs: each ifinternalfunction built here gets two labels along with this instance, env and
 * globals, and the cases for those two labels hold the alternative results of one conditional. The
 * remaining methods form a pipeline (EvaluateSingle, EvaluateExpression, BindAndEvaluateBody,
 * EvaluateSegmentInterleaved), while EvaluateSequence starts a separate route through
 * MatchTwoElementForm. An empty stream stands for "no result" at each step.
 */
using System;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;

namespace PHPTyper 
{
[System.Serializable]
public partial class ClosureMatchAtom : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
{
/// <summary>
/// Returns the value of the branch body named by label, evaluated against env; globals is passed
/// through to every closure call and to every nested conditional. Every variable is read from env
/// when the case runs, so the same label can give different results in different environments. A
/// lookup that is cast to Closure must be bound to a closure, or the cast throws
/// InvalidCastException. Every call uses Closure.apply(args, null, globals), where args is an
/// argument list ending in Compound.nil. A call with no arguments passes Compound.nil itself.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label,Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
   // Stays null when label matches no case, so an unlisted label makes ifmethod return null
   // instead of throwing.
   Zenletia.Kablok.Runtime.evaluator.streams.Flowable RESULT = null;
      // The order of the cases does not matter, because each label is a distinct constant. Pairs
      // that belong to one conditional sit next to each other, for example 1177 and 1178.
      switch(label)
      {
	// Calls the Segment closure with no arguments. Cases 1197, 1167, 1153, 1151, 1141 and 1131
	// have the same body.
	case 1203:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.Segment)).apply( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	case 1204:
            // Builds the argument list by splicing the Modifiers, PrevDim and RestDim lists one
            // after another and ending with nil, then passes it to DimListMarker. Case 1152 is
            // identical.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.DimListMarker)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.Modifiers).crossAppend(env.lookupVariable(TyperSymbols.PrevDim).crossAppend(env.lookupVariable(TyperSymbols.RestDim).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	case 1201:
            // Cases whose only body is Globals.TRUE or Globals.FALSE make up the constant sides of
            // conditionals. When both labels of a pair are constants, as here with 1201 and 1202,
            // the pair turns its test into a plain TRUE or FALSE.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
            break;
	case 1202:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1199:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
            break;
	case 1200:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1197:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.Segment)).apply( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	case 1198:
            // Builds a four-element list and hands it to LogEwi: VarKeyword, VAtom, the string
            // GetStr makes from IsType passed through the 1178/1177 conditional, and the string
            // GetStr makes from NewType. So the third element comes from either OrigType or the
            // VariantMarker() result. The result of LogEwi is wrapped in a one-element list and
            // passed to Segment. Case 1132 has the same shape but routes through 1120/1119.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.Segment)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.LogEwi)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.VarKeyword).crossCons(env.lookupVariable(TyperSymbols.VAtom).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.GetStr)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.IsType).flatmap(new ifinternalfunction(1178, 1177, this, env, globals)).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.GetStr)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.NewType).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals)).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	case 1195:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1196:
            // First sends HasSolution2 through the 1190/1189 constant pair, which turns it into
            // TRUE or FALSE. That boolean then goes through 1192/1191. Label 1191 is fixed FALSE,
            // so taking that branch ends the chain as FALSE. Label 1192 carries on to the IsType
            // test.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(HasSolution2(env, globals)).flatmap(new ifinternalfunction(1190, 1189, this, env, globals))).flatmap(new ifinternalfunction(1192, 1191, this, env, globals))));
            break;
	case 1193:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
            break;
	case 1194:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1191:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1192:
            // Sends IsType through 1188/1187, where 1187 is fixed FALSE and 1188 runs the IsEqual
            // comparison. Whatever comes out is then passed to delayed call 29 of this instance,
            // together with env and globals.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.IsType).flatmap(new ifinternalfunction(1188, 1187, this, env, globals))).flatmap(new GenericInternalFunction((DelayedCallInterface)this, 29, new object[] { env, globals }))));
            break;
	case 1189:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
            break;
	case 1190:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1187:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1188:
            // Calls IsEqual on the two-element list (NewType OrigType) and sends the result
            // through the 1186/1185 pair, one constant FALSE and one constant TRUE, so the
            // equality result comes out as a plain boolean.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.IsEqual)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.NewType).crossCons(env.lookupVariable(TyperSymbols.OrigType).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals)).flatmap(new ifinternalfunction(1186, 1185, this, env, globals))));
            break;
	case 1185:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
            break;
	case 1186:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1183:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1184:
            // Compares NewType with the result of calling VariantMarker with no arguments. The
            // comparison goes through the 1180/1179 constant pair to give a boolean. This case is
            // not reached from any other case shown here.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.IsEqual)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.NewType).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.VariantMarker)).apply( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals)).flatmap(new ifinternalfunction(1180, 1179, this, env, globals))));
            break;
	case 1181:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
            break;
	case 1182:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1179:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
            break;
	case 1180:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1177:
            // Together with 1178 this is the choice used by 1198 for IsType: one side yields the
            // VariantMarker() result and the other yields OrigType unchanged.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.VariantMarker)).apply( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	case 1178:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.OrigType));
            break;
	case 1175:
            // Argument list for DimArrayMarker: IsRenames and IsNew are spliced in, NewType and
            // VAtom are added as single elements, and ArraySize is spliced in last. For example,
            // if IsRenames and IsNew are empty lists and ArraySize is a one-element list, the call
            // receives three elements. Case 1161 is identical.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.DimArrayMarker)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.IsRenames).crossAppend(env.lookupVariable(TyperSymbols.IsNew).crossAppend(env.lookupVariable(TyperSymbols.NewType).crossCons(env.lookupVariable(TyperSymbols.VAtom).crossCons(env.lookupVariable(TyperSymbols.ArraySize).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	case 1176:
            // Branches on IsLastTypeInstance through 1170/1169. One side builds a DimNewMarker
            // call and the other a DimMarker call that also carries the with-events part. Case
            // 1162 does the same through 1156/1155.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.IsLastTypeInstance)).flatmap(new ifinternalfunction(1170, 1169, this, env, globals)))));
            break;
	case 1173:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1174:
            // Sends IsLastTypeArray through the 1172/1171 constant pair, so this branch yields
            // TRUE or FALSE and not the raw variable. Case 1160 does the same through 1158/1157.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.IsLastTypeArray)).flatmap(new ifinternalfunction(1172, 1171, this, env, globals)))));
            break;
	case 1171:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
            break;
	case 1172:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1169:
            // Splices three parts into the argument list for DimMarker: IsRenames, the result of
            // sending IsWithEvents through 1168/1167, and the two-element tail (NewType VAtom).
            // The middle part is either a segment holding WithEventsMarker() or Segment() called
            // with no arguments. Case 1155 is identical apart from using 1154/1153.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.DimMarker)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.IsRenames).crossAppend(env.lookupVariable(TyperSymbols.IsWithEvents).flatmap(new ifinternalfunction(1168, 1167, this, env, globals)).crossAppend(env.lookupVariable(TyperSymbols.NewType).crossCons(env.lookupVariable(TyperSymbols.VAtom).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	case 1170:
            // Like 1169 but without the IsWithEvents part: IsRenames is spliced ahead of NewType
            // and VAtom and the list goes to DimNewMarker.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.DimNewMarker)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.IsRenames).crossAppend(env.lookupVariable(TyperSymbols.NewType).crossCons(env.lookupVariable(TyperSymbols.VAtom).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	case 1167:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.Segment)).apply( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	case 1168:
            // Calls WithEventsMarker with no arguments, wraps the result in a one-element list and
            // passes that to Segment, so the marker arrives inside a segment and not on its own.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.Segment)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.WithEventsMarker)).apply( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	case 1165:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
            break;
	case 1166:
            // Returns whatever InitializeMatchState yields for this env. Its partner 1165 is fixed
            // TRUE, so in one branch the state step is skipped.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(InitializeMatchState(env, globals));
            break;
	case 1163:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1164:
            // Passes IsLastTypeArray through as it is, not converted to TRUE or FALSE. Cases 1144
            // and 1136 do the same, each paired with a fixed FALSE partner.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.IsLastTypeArray));
            break;
	case 1161:
            // Same argument list and DimArrayMarker call as case 1175.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.DimArrayMarker)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.IsRenames).crossAppend(env.lookupVariable(TyperSymbols.IsNew).crossAppend(env.lookupVariable(TyperSymbols.NewType).crossCons(env.lookupVariable(TyperSymbols.VAtom).crossCons(env.lookupVariable(TyperSymbols.ArraySize).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	case 1162:
            // Same branching as 1176, but through 1156/1155, which build the DimNewMarker and
            // DimMarker calls.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.IsLastTypeInstance)).flatmap(new ifinternalfunction(1156, 1155, this, env, globals)))));
            break;
	case 1159:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1160:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.IsLastTypeArray)).flatmap(new ifinternalfunction(1158, 1157, this, env, globals)))));
            break;
	case 1157:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
            break;
	case 1158:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1155:
            // Same construction as 1169, except the IsWithEvents choice goes through 1154/1153.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.DimMarker)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.IsRenames).crossAppend(env.lookupVariable(TyperSymbols.IsWithEvents).flatmap(new ifinternalfunction(1154, 1153, this, env, globals)).crossAppend(env.lookupVariable(TyperSymbols.NewType).crossCons(env.lookupVariable(TyperSymbols.VAtom).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	case 1156:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.DimNewMarker)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.IsRenames).crossAppend(env.lookupVariable(TyperSymbols.NewType).crossCons(env.lookupVariable(TyperSymbols.VAtom).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	case 1153:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.Segment)).apply( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	case 1154:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.Segment)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.WithEventsMarker)).apply( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	case 1151:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.Segment)).apply( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	case 1152:
            // Same argument list and DimListMarker call as case 1204.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.DimListMarker)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.Modifiers).crossAppend(env.lookupVariable(TyperSymbols.PrevDim).crossAppend(env.lookupVariable(TyperSymbols.RestDim).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	case 1149:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
            break;
	case 1150:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1147:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
            break;
	case 1148:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1145:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
            break;
	case 1146:
            // Returns whatever DefineConstants yields for this env. Its partner 1145 is fixed
            // TRUE.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(DefineConstants(env, globals));
            break;
	case 1143:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1144:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.IsLastTypeArray));
            break;
	case 1141:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.Segment)).apply( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	case 1142:
            // Calls LogEwi with the two-element list (ScalarToArray VAtom), then passes its result
            // as the only element of a segment.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.Segment)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.LogEwi)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.ScalarToArray).crossCons(env.lookupVariable(TyperSymbols.VAtom).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	case 1139:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1140:
            // Same two-stage shape as 1196, but starting from HasSolution. The 1134/1133 pair
            // turns the test into a boolean. In the second stage, 1135 is fixed FALSE and 1136
            // gives IsLastTypeArray unchanged.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(HasSolution(env, globals)).flatmap(new ifinternalfunction(1134, 1133, this, env, globals))).flatmap(new ifinternalfunction(1136, 1135, this, env, globals)))));
            break;
	case 1137:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
            break;
	case 1138:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1135:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1136:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.IsLastTypeArray));
            break;
	case 1133:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
            break;
	case 1134:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1131:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.Segment)).apply( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	case 1132:
            // Same message layout as 1198: VarKeyword, VAtom, the GetStr string of the IsType
            // choice (here 1120/1119) and the GetStr string of NewType, sent to LogEwi and then
            // wrapped by Segment.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.Segment)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.LogEwi)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.VarKeyword).crossCons(env.lookupVariable(TyperSymbols.VAtom).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.GetStr)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.IsType).flatmap(new ifinternalfunction(1120, 1119, this, env, globals)).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.GetStr)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.NewType).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals)).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	case 1129:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1130:
            // Compares NewType with OriginalType, a separate symbol from the OrigType used in
            // 1188. The result goes through the 1124/1123 constant pair, then through 1126/1125.
            // Label 1125 is fixed FALSE and 1126 goes on to the IsProvable test.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.IsEqual)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.NewType).crossCons(env.lookupVariable(TyperSymbols.OriginalType).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals)).flatmap(new ifinternalfunction(1124, 1123, this, env, globals))).flatmap(new ifinternalfunction(1126, 1125, this, env, globals)))));
            break;
	case 1127:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
            break;
	case 1128:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1125:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1126:
            // Calls IsProvable for this env and turns its result into a boolean through the
            // 1122/1121 constant pair.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(IsProvable(env, globals)).flatmap(new ifinternalfunction(1122, 1121, this, env, globals)))));
            break;
	case 1123:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
            break;
	case 1124:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1121:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
            break;
	case 1122:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            break;
	case 1119:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.VariantMarker)).apply( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	case 1120:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.OrigType));
            break;
	case 1117:
            // Calls IsEmptySegment on the one-element list (IsType) and branches on the answer
            // through 1114/1113. One side gives the VariantMarker() result and the other gives
            // SegmentFirst of IsType.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.IsEmptySegment)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.IsType).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals).flatmap(new ifinternalfunction(1114, 1113, this, env, globals)));
            break;
	case 1118:
            // Branches on IsType through 1116/1115, choosing between OrigType itself and the
            // result of calling VariantMarker with no arguments.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.IsType)).flatmap(new ifinternalfunction(1116, 1115, this, env, globals))));
            break;
	case 1115:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.VariantMarker)).apply( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	case 1116:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.OrigType));
            break;
	case 1113:
            // Calls SegmentFirst with IsType as the only argument, the same list that was passed
            // to IsEmptySegment in 1117.
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.SegmentFirst)).apply( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.IsType).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	case 1114:
            RESULT = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.evaluator.streams.Closure)env.lookupVariable(TyperSymbols.VariantMarker)).apply( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals));
            break;
	}
// This is the only exit: each case sets RESULT and breaks, so nothing is evaluated after the
// switch.
return RESULT;
}

/// <summary>
/// Processes a list of forms one element at a time. The head is matched with MatchTwoElementForm,
/// and the tail (exp.cdr), env and globals go to delayed call 40 of this instance for each result
/// of that match. An empty list yields the empty stream without calling either.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
   // Matching starts from an empty frame, so no bindings from an earlier element carry into the
   // match of exp.car.
   Zenletia.Kablok.Runtime.evaluator.environments.Frame tem4 =
   Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
   // Casting both sides to object forces a reference comparison against the single Compound.nil
   // instance and avoids any overloaded == operator. The same test is used in the methods below.
   if((object)exp != (object )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      return MatchTwoElementForm(exp.car,tem4,env,globals).flatmap(new GenericInternalFunction((DelayedCallInterface)this,40,new object[] { exp.cdr, env, globals }));
   else
      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSingle(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
   // Accepts only a one-element list. For (x) it evaluates x with the given frame. For () or for
   // (x y) it yields the empty stream, so extra elements are rejected and never ignored.
   if((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
   && (object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      return EvaluateExpression(exp.car,cframe,env,globals);
   else
      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// wfeCheckExpression returns either null or an expression, which replaces exp. A null result
/// becomes the empty stream. A non-null result is cast to Compound, so it must be a compound or the
/// cast throws InvalidCastException.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
   // The assignment inside the condition means the rest of the method works on the checked result
   // and no longer on the caller's original expression.
   if((exp=(Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)))!=null)
      return BindAndEvaluateBody((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp,cframe,env,globals);
   else
      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// Binds the first element of exp to FAtom in cframe and sends the rest of the list on to
/// EvaluateSegmentInterleaved. For example, with (a b c), FAtom is bound to a and (b c) goes on. An
/// empty list yields the empty stream and creates no binding.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindAndEvaluateBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
   if((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
   {
      // Uses the frame returned by addBinding, so the FAtom binding is present in the frame passed
      // to EvaluateSegmentInterleaved.
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.FAtom,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car)));
      // Drops the element just bound, so it is not matched again in the segment step.
      exp = exp.cdr;
   }
   else
      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
   // Passes the remaining list as both of its first two arguments. Given (a b c), both are (b c).
   // A one-element input such as (a) passes Compound.nil for both.
   return EvaluateSegmentInterleaved(exp,exp,cframe,env,globals);
} }
}
