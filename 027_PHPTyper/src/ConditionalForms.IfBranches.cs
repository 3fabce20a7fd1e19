/*
 * Evaluates numbered branch bodies for the typer's conditional expressions: ifmethod takes a label
 * and returns the Flowable for that branch, evaluated against the given environment and globals.
 * Tests are chained with flatmap onto ifinternalfunction objects that carry two labels, and those
 * labels name cases of this same switch, so both outcomes of each test are branches defined here.
 * Labels come in adjacent pairs (odd, even), and the even label is passed first. Branches read
 * variables from env, call helper closures through apply, and several rebind PrevMsgs, so the
 * environment is state shared between a test and its branches.
 */
using System;

using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.scanner;

namespace PHPTyper
{
	[Serializable]
	public partial class ConditionalForms : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Each case computes one branch. There is no default, so a label with no case leaves
		/// result null and null is returned. For example, ifinternalfunction(1106,1105,...) refers
		/// to case 1106, which yields Globals.FALSE, and case 1105, which yields Globals.TRUE.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Stays null for any label the switch does not list.
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
			switch(label)
			{
				// Builds an empty segment by applying Segment to Compound.nil, an empty argument
				// list. Pairs with 1112.
				case 1111:
					result = env.lookupVariable(TyperSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals);
				break; // End case. 1111 
				case 1112:
					// Builds the argument list for DimListMarker from Modifiers, PrevDim and
					// RestDim. Unlike the crossCons chains elsewhere, these three are joined with
					// crossAppend ahead of the closing Compound.nil.
					result = env.lookupVariable(TyperSymbols.DimListMarker).apply(env.lookupVariable(TyperSymbols.Modifiers).crossAppend(env.lookupVariable(TyperSymbols.PrevDim).crossAppend(env.lookupVariable(TyperSymbols.RestDim).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null,globals);
				break; // End case. 1112 
				case 1109:
					result = Globals.FALSE;
				break; // End case. 1109
				
				case 1110:
					// Tests whether RestDim is an empty segment and passes that result through
					// flatmap to the 1106/1105 pair, so this branch ends in Globals.TRUE or
					// Globals.FALSE rather than in the raw predicate value.
					result = env.lookupVariable(TyperSymbols.IsEmptySegment).apply(env.lookupVariable(TyperSymbols.RestDim).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1106,1105,this,env,globals));
				break; // End case. 1110 
				case 1107:
					result = Globals.TRUE;
				break; // End case. 1107
				
				case 1108:
					result = Globals.FALSE;
				break; // End case. 1108
				
				// Cases 1105 to 1108, like the many other constant cases below, are leaf outcomes
				// of a test. They give Globals.TRUE or Globals.FALSE, so later flatmap steps see
				// the runtime's own boolean values.
				case 1105:
					result = Globals.TRUE;
				break; // End case. 1105
				
				case 1106:
					result = Globals.FALSE;
				break; // End case. 1106
				
				// Empty segment, the counterpart of 1104 when no message is produced.
				case 1103:
					result = env.lookupVariable(TyperSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals);
				break; // End case. 1103 
				case 1104:
					// Wraps one logged message in a segment. LogEwi receives, in this order,
					// VarKeyword, VAtom, the string of either OrigType or the variant marker
					// (chosen by IsType through the 1084/1083 pair), and the string of NewType.
					result = env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.LogEwi).apply(env.lookupVariable(TyperSymbols.VarKeyword).crossCons(env.lookupVariable(TyperSymbols.VAtom).crossCons(env.lookupVariable(TyperSymbols.GetStr).apply(env.lookupVariable(TyperSymbols.IsType).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1084,1083,this,env,globals)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.GetStr).apply(env.lookupVariable(TyperSymbols.NewType).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);
				break; // End case. 1104 
				case 1101:
					result = Globals.FALSE;
				break; // End case. 1101
				
				case 1102:
					// A chain of two tests. CheckSatisfiable's result is first normalized to TRUE
					// or FALSE by the 1096/1095 pair. That boolean then picks between 1097, which
					// stops at FALSE, and 1098, which goes on to further tests. The later tests
					// run only when 1098 is selected, which gives short-circuit behaviour.
					result = CheckSatisfiable(env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1096,1095,this,env,globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1098,1097,this,env,globals));
				break; // End case. 1102 
				case 1099:
					result = Globals.TRUE;
				break; // End case. 1099
				
				case 1100:
					result = Globals.FALSE;
				break; // End case. 1100
				
				case 1097:
					result = Globals.FALSE;
				break; // End case. 1097
				
				case 1098:
					// IsType is used here as a value: the variable itself is flatmapped, not
					// applied. Its outcome picks 1094 (a type-equality test) or 1093 (FALSE). The
					// resulting boolean is handed to internal function 24 of this object, together
					// with env and globals.
					result = env.lookupVariable(TyperSymbols.IsType).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1094,1093,this,env,globals)).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,24,new object[]{env,globals}));
				break; // End case. 1098 
				case 1095:
					result = Globals.TRUE;
				break; // End case. 1095
				
				case 1096:
					result = Globals.FALSE;
				break; // End case. 1096
				
				case 1093:
					result = Globals.FALSE;
				break; // End case. 1093
				
				case 1094:
					// Compares NewType with OrigType through IsEqual and normalizes the answer
					// through the 1092/1091 pair.
					result = env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.NewType).crossCons(env.lookupVariable(TyperSymbols.OrigType).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1092,1091,this,env,globals));
				break; // End case. 1094 
				case 1091:
					result = Globals.TRUE;
				break; // End case. 1091
				
				case 1092:
					result = Globals.FALSE;
				break; // End case. 1092
				
				case 1089:
					result = Globals.FALSE;
				break; // End case. 1089
				
				case 1090:
					// Compares NewType with the value VariantMarker returns when applied to no
					// arguments, normalized through 1086/1085.
					result = env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.NewType).crossCons(env.lookupVariable(TyperSymbols.VariantMarker).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1086,1085,this,env,globals));
				break; // End case. 1090 
				case 1087:
					result = Globals.TRUE;
				break; // End case. 1087
				
				case 1088:
					result = Globals.FALSE;
				break; // End case. 1088
				
				case 1085:
					result = Globals.TRUE;
				break; // End case. 1085
				
				case 1086:
					result = Globals.FALSE;
				break; // End case. 1086
				
				case 1083:
					// The 1083/1084 pair supplies the value whose string goes into the 1104
					// message: either the variant marker or OrigType.
					result = env.lookupVariable(TyperSymbols.VariantMarker).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals);
				break; // End case. 1083 
				case 1084:
					result = env.lookupVariable(TyperSymbols.OrigType);
				break; // End case. 1084 
				case 1081:
					result = Globals.TRUE;
				break; // End case. 1081
				
				case 1082:
					// Delegates to RunIterativeExpansion with the same env and globals and returns
					// its Flowable as is.
					result = RunIterativeExpansion(env,globals);
				break; // End case. 1082 
				case 1079:
					result = Globals.TRUE;
				break; // End case. 1079
				
				case 1080:
					result = Globals.FALSE;
				break; // End case. 1080
				
				case 1077:
					// Builds an argument record with ArgMarker. IsOptional and IsByVal are
					// appended, then SolvedArgType and AAtom are added as single elements.
					result = env.lookupVariable(TyperSymbols.ArgMarker).apply(env.lookupVariable(TyperSymbols.IsOptional).crossAppend(env.lookupVariable(TyperSymbols.IsByVal).crossAppend(env.lookupVariable(TyperSymbols.SolvedArgType).crossCons(env.lookupVariable(TyperSymbols.AAtom).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),null,globals);
				break; // End case. 1077 
				case 1078:
					// Builds the same record as 1077 but appends DefaultValue after AAtom, so the
					// two branches differ only in whether a default value is included.
					result = env.lookupVariable(TyperSymbols.ArgMarker).apply(env.lookupVariable(TyperSymbols.IsOptional).crossAppend(env.lookupVariable(TyperSymbols.IsByVal).crossAppend(env.lookupVariable(TyperSymbols.SolvedArgType).crossCons(env.lookupVariable(TyperSymbols.AAtom).crossCons(env.lookupVariable(TyperSymbols.DefaultValue).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))),null,globals);
				break; // End case. 1078 
				case 1075:
					result = Globals.TRUE;
				break; // End case. 1075
				
				case 1076:
					// Delegates to ResolveSolutions. Its counterpart, 1075, just yields TRUE.
					result = ResolveSolutions(env,globals);
				break; // End case. 1076 
				case 1073:
					result = Globals.FALSE;
				break; // End case. 1073
				
				case 1074:
					// CheckHasSolution is normalized by 1068/1067. That boolean then picks 1070,
					// which returns the value bound to IsLastTypeArray, or 1069, which returns
					// FALSE.
					result = CheckHasSolution(env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1068,1067,this,env,globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1070,1069,this,env,globals));
				break; // End case. 1074 
				case 1071:
					result = Globals.TRUE;
				break; // End case. 1071
				
				case 1072:
					result = Globals.FALSE;
				break; // End case. 1072
				
				case 1069:
					result = Globals.FALSE;
				break; // End case. 1069
				
				case 1070:
					result = env.lookupVariable(TyperSymbols.IsLastTypeArray);
				break; // End case. 1070 
				case 1067:
					result = Globals.TRUE;
				break; // End case. 1067
				
				case 1068:
					result = Globals.FALSE;
				break; // End case. 1068
				
				case 1065:
					result = Globals.TRUE;
				break; // End case. 1065
				
				case 1066:
					// Prepends a logged ScalarToArray message about AAtom to PrevMsgs with
					// ConsSegment and stores the new segment back into PrevMsgs. The branch's
					// value is whatever setVariable returns, and any later lookup of PrevMsgs in
					// the same env sees the new binding.
					result = env.setVariable(TyperSymbols.PrevMsgs,env.lookupVariable(TyperSymbols.ConsSegment).apply(env.lookupVariable(TyperSymbols.LogEwi).apply(env.lookupVariable(TyperSymbols.ScalarToArray).crossCons(env.lookupVariable(TyperSymbols.AAtom).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(env.lookupVariable(TyperSymbols.PrevMsgs).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals));
				break; // End case. 1066 
				case 1063:
					result = Globals.TRUE;
				break; // End case. 1063
				
				case 1064:
					result = Globals.FALSE;
				break; // End case. 1064
				
				case 1061:
					result = Globals.TRUE;
				break; // End case. 1061
				
				case 1062:
					// Same PrevMsgs update as 1066, but the message is built from SubArg,
					// SymbName, AAtom and the strings of TAtom and SolvedArgType.
					result = env.setVariable(TyperSymbols.PrevMsgs,env.lookupVariable(TyperSymbols.ConsSegment).apply(env.lookupVariable(TyperSymbols.LogEwi).apply(env.lookupVariable(TyperSymbols.SubArg).crossCons(env.lookupVariable(TyperSymbols.SymbName).crossCons(env.lookupVariable(TyperSymbols.AAtom).crossCons(env.lookupVariable(TyperSymbols.GetStr).apply(env.lookupVariable(TyperSymbols.TAtom).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.GetStr).apply(env.lookupVariable(TyperSymbols.SolvedArgType).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))),null,globals).crossCons(env.lookupVariable(TyperSymbols.PrevMsgs).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals));
				break; // End case. 1062 
				case 1059:
					result = Globals.FALSE;
				break; // End case. 1059
				
				case 1060:
					// Starts three stacked tests: first whether Statements is empty (normalized by
					// 1054/1053), then 1056 compares TAtom with SolvedArgType, then 1052 asks
					// IsProvable. If any stage selects 1055 or 1051, the chain ends at FALSE.
					result = env.lookupVariable(TyperSymbols.IsEmptySegment).apply(env.lookupVariable(TyperSymbols.Statements).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1054,1053,this,env,globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1056,1055,this,env,globals));
				break; // End case. 1060 
				case 1057:
					result = Globals.TRUE;
				break; // End case. 1057
				
				case 1058:
					result = Globals.FALSE;
				break; // End case. 1058
				
				case 1055:
					result = Globals.FALSE;
				break; // End case. 1055
				
				case 1056:
					result = env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.TAtom).crossCons(env.lookupVariable(TyperSymbols.SolvedArgType).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1050,1049,this,env,globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1052,1051,this,env,globals));
				break; // End case. 1056 
				case 1053:
					result = Globals.TRUE;
				break; // End case. 1053
				
				case 1054:
					result = Globals.FALSE;
				break; // End case. 1054
				
				case 1051:
					result = Globals.FALSE;
				break; // End case. 1051
				
				case 1052:
					// IsProvable's answer is normalized by 1048/1047, and the resulting boolean is
					// passed to internal function 8 of this object.
					result = IsProvable(env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1048,1047,this,env,globals)).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,8,new object[]{env,globals}));
				break; // End case. 1052 
				case 1049:
					result = Globals.TRUE;
				break; // End case. 1049
				
				case 1050:
					result = Globals.FALSE;
				break; // End case. 1050
				
				case 1047:
					result = Globals.TRUE;
				break; // End case. 1047
				
				case 1048:
					result = Globals.FALSE;
				break; // End case. 1048
				
				case 1045:
					result = Globals.TRUE;
				break; // End case. 1045
				
				case 1046:
					result = Globals.FALSE;
				break; // End case. 1046
				
				case 1043:
					// The 1043/1044 pair gives either TAtom itself or the AST type of the first
					// entry of SolvedArgs, found by SegmentFirst and then GetAstType.
					result = env.lookupVariable(TyperSymbols.TAtom);
				break; // End case. 1043 
				case 1044:
					result = env.lookupVariable(TyperSymbols.GetAstType).apply(env.lookupVariable(TyperSymbols.SegmentFirst).apply(env.lookupVariable(TyperSymbols.SolvedArgs).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);
				break; // End case. 1044 
				case 1041:
					result = Globals.FALSE;
				break; // End case. 1041
				
				case 1042:
					// Whether SolvedArgs is empty, normalized by 1038/1037, selects either 1040,
					// which calls ProveFromList, or 1039, which yields FALSE.
					result = env.lookupVariable(TyperSymbols.IsEmptySegment).apply(env.lookupVariable(TyperSymbols.SolvedArgs).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1038,1037,this,env,globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1040,1039,this,env,globals));
				break; // End case. 1042 
				case 1039:
					result = Globals.FALSE;
				break; // End case. 1039
				
				case 1040:
					result = ProveFromList(env,globals);
				break; // End case. 1040 
				case 1037:
					result = Globals.TRUE;
				break; // End case. 1037
				
				case 1038:
					result = Globals.FALSE;
				break; // End case. 1038
				
				case 1035:
					// The 1035/1036 pair either runs EvaluateAlternatives or returns a one-element
					// segment holding a VoidMarker value.
					result = EvaluateAlternatives(env,globals);
				break; // End case. 1035 
				case 1036:
					result = env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.VoidMarker).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);
				break; // End case. 1036 
				case 1033:
					result = Globals.FALSE;
				break; // End case. 1033
				
				case 1034:
					// Tests whether TypeSymbol equals a VoidMarker value. The raw IsEqual result
					// is returned without a normalizing pair.
					result = env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.TypeSymbol).crossCons(env.lookupVariable(TyperSymbols.VoidMarker).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
				break; // End case. 1034 
				case 1031:
					// Chains on IsType, which picks 1022 (a single-binding test) or 1021 (FALSE).
					// The resulting boolean then picks 1024, a segment holding TypeSymbol, or
					// 1023, which runs ApplyAllRules. The counterpart, 1032, returns an empty
					// segment instead.
					result = env.lookupVariable(TyperSymbols.IsType).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1022,1021,this,env,globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1024,1023,this,env,globals));
				break; // End case. 1031 
				case 1032:
					result = env.lookupVariable(TyperSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals);
				break; // End case. 1032 
				case 1029:
					result = Globals.FALSE;
				break; // End case. 1029
				
				case 1030:
					// Normalizes IsMatchingForm's answer through 1026/1025.
					result = IsMatchingForm(env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1026,1025,this,env,globals));
				break; // End case. 1030 
				case 1027:
					result = Globals.TRUE;
				break; // End case. 1027
				
				case 1028:
					result = Globals.FALSE;
				break; // End case. 1028
				
				case 1025:
					result = Globals.TRUE;
				break; // End case. 1025
				
				case 1026:
					result = Globals.FALSE;
				break; // End case. 1026
				
				case 1023:
					result = ApplyAllRules(env,globals);
				break; // End case. 1023 
				case 1024:
					result = env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.TypeSymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);
				break; // End case. 1024 
				case 1021:
					result = Globals.FALSE;
				break; // End case. 1021
				
				case 1022:
					// Normalizes IsSingleBinding by 1020/1019, then passes the boolean to internal
					// function 2 of this object.
					result = IsSingleBinding(env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1020,1019,this,env,globals)).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,2,new object[]{env,globals}));
				break; // End case. 1022 
				case 1019:
					result = Globals.TRUE;
				break; // End case. 1019
				
				case 1020:
					result = Globals.FALSE;
				break; // End case. 1020
				
				case 1017:
					result = Globals.TRUE;
				break; // End case. 1017
				
				case 1018:
					result = Globals.FALSE;
				break; // End case. 1018
				
				case 1015:
					result = Globals.TRUE;
				break; // End case. 1015
				
				case 1016:
					// Same PrevMsgs update as 1066, but with a ScalarToArray message about
					// SymbName instead of AAtom.
					result = env.setVariable(TyperSymbols.PrevMsgs,env.lookupVariable(TyperSymbols.ConsSegment).apply(env.lookupVariable(TyperSymbols.LogEwi).apply(env.lookupVariable(TyperSymbols.ScalarToArray).crossCons(env.lookupVariable(TyperSymbols.SymbName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(env.lookupVariable(TyperSymbols.PrevMsgs).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals));
				break; // End case. 1016 
				case 1013:
					result = Globals.FALSE;
				break; // End case. 1013
				
				case 1014:
					// IsType picks 1010 or 1009 (FALSE), and the chosen branch's value is returned
					// directly, without a normalizing pair.
					result = env.lookupVariable(TyperSymbols.IsType).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1010,1009,this,env,globals));
				break; // End case. 1014 
				case 1011:
					result = Globals.TRUE;
				break; // End case. 1011
				
				case 1012:
					result = Globals.FALSE;
				break; // End case. 1012
				
				case 1009:
					result = Globals.FALSE;
				break; // End case. 1009
				
				case 1010:
					// Normalizes HasLeadingEntry by 1006/1005. That boolean then picks 1008, which
					// returns the value bound to IsLastTypeArray, or 1007, which returns FALSE.
					result = HasLeadingEntry(env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1006,1005,this,env,globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1008,1007,this,env,globals));
				break; // End case. 1010 
				case 1007:
					result = Globals.FALSE;
				break; // End case. 1007
				
				case 1008:
					result = env.lookupVariable(TyperSymbols.IsLastTypeArray);
				break; // End case. 1008 
				case 1005:
					result = Globals.TRUE;
				break; // End case. 1005
				
				case 1006:
					result = Globals.FALSE;
				break; // End case. 1006
				
				case 1003:
					result = Globals.TRUE;
				break; // End case. 1003
				
				case 1004:
					// Updates PrevMsgs with a SubRet message built from SymbName, the string of
					// TypeSymbol or of a VariantMarker value (chosen by IsType through 996/995),
					// and the string of Nt.
					result = env.setVariable(TyperSymbols.PrevMsgs,env.lookupVariable(TyperSymbols.ConsSegment).apply(env.lookupVariable(TyperSymbols.LogEwi).apply(env.lookupVariable(TyperSymbols.SubRet).crossCons(env.lookupVariable(TyperSymbols.SymbName).crossCons(env.lookupVariable(TyperSymbols.GetStr).apply(env.lookupVariable(TyperSymbols.IsType).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(996,995,this,env,globals)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.GetStr).apply(env.lookupVariable(TyperSymbols.Nt).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),null,globals).crossCons(env.lookupVariable(TyperSymbols.PrevMsgs).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals));
				break; // End case. 1004 
				case 1001:
					result = Globals.FALSE;
				break; // End case. 1001
				
				case 1002:
					// Normalizes whether Statements is empty to TRUE or FALSE through 998/997.
					result = env.lookupVariable(TyperSymbols.IsEmptySegment).apply(env.lookupVariable(TyperSymbols.Statements).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(998,997,this,env,globals));
				break; // End case. 1002 
				case 999:
					result = Globals.TRUE;
				break; // End case. 999
				
				case 1000:
					result = Globals.FALSE;
				break; // End case. 1000
				
				case 997:
					result = Globals.TRUE;
				break; // End case. 997
				
				case 998:
					result = Globals.FALSE;
				break; // End case. 998
				
				case 995:
					// The 995/996 pair supplies the type shown in the 1004 message.
					result = env.lookupVariable(TyperSymbols.VariantMarker).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals);
				break; // End case. 995 
				case 996:
					result = env.lookupVariable(TyperSymbols.TypeSymbol);
				break; // End case. 996 
				case 993:
					// The 993/994 and 991/992 pairs each give either an empty segment or a
					// one-element segment. That element is a VariantMarker value for 994 and
					// TypeSymbol for 992.
					result = env.lookupVariable(TyperSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals);
				break; // End case. 993 
				case 994:
					result = env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.VariantMarker).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);
				break; // End case. 994 
				case 991:
					result = env.lookupVariable(TyperSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals);
				break; // End case. 991 
				case 992:
					result = env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.TypeSymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);
				break; // End case. 992 
				
			} // End of switch that evaluates the label of a 'ifmethod' call
			// Null when the label matched no case.
			return result;
		}
	}
}
