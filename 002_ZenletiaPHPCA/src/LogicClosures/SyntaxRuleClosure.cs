/*
 * Runs a rule closure for mapping definitions. apply picks one of four rule bodies by closureid
 * and matches the argument list against a fixed shape. On a match it binds the parts in a new
 * frame, adjoins that frame to the closure's environment and runs the paired expander. The
 * expanders read and write shared environment variables such as Result, TheMapFunction,
 * MtLastMapStatus and CurrentStmtBeingMapped, saving several of them first and putting them back
 * at the end. Conditional branches are handed to helper objects as pairs of numeric labels that
 * land in ifmethod, while stream continuations carry a small state array and land in call.
 * Matchers return a Frame on success and KStream.theEmptyStream on failure, and that reference
 * test chooses between alternatives.
 */
using System;

namespace Zenletia.PHPCA.LogicClosures
{
    /// <summary>
    /// ClosureAtom supplies the env field that apply and call case 6 adjoin frames to; the
    /// constructor passes it through base(env), and this class adds only closureid.
    /// </summary>
    [System.Serializable]
    public class SyntaxRuleClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Holds the branch bodies for the ifinternalfunction objects built below, each evaluated
        /// in the env and globals that object captured. Labels come in pairs, such as 2082 and 2081
        /// in ExpandDefinition. The shown uses read consistently with the first label's case being
        /// the branch taken on a true condition and the second the else branch. For example, 2082
        /// yields CompleteName when AliasCompleteName equals EmptyString. A label with no case
        /// falls to default and returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(Int32 label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result_0 = null;
            switch (label)
            {
                // 2134/2133 come from ExpandBindingsTail. When the preceding inversion reports a
                // classification other than TypeName, ParentsMapIsNotMap is applied to
                // CompleteName; otherwise the value is TRUE. The caller forces this value and
                // drops it.
                case 2133:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 2134:
                    result_0 = 
                      (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ParentsMapIsNotMap))
                      .apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName))
                      .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                    break;
                // 2132/2131 invert ExpandBindingsTail's IsEqual test against TypeName: a match
                // gives FALSE and anything else TRUE, which then feeds the 2134/2133 pair.
                case 2131:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 2132:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                // 2130/2129 have the same bodies as 2134/2133 and are reached from
                // ExpandLambdaTail after the 2128/2127 inversion.
                case 2129:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 2130:
                    result_0 = 
                      (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ParentsMapIsNotMap))
                      .apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName))
                      .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                    break;
                // 2128/2127 invert ExpandLambdaTail's TypeName test.
                case 2127:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 2128:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                // 2126/2125 belong to ExpandAssignmentTail. When IsNotFromUser or
                // MapDefinedAtUserLevel holds, a PrintWarning built from LogmMemberNotSup1000,
                // Context and CompleteName goes to the AddPreStats member of StatementsControl.
                // Otherwise the value is TRUE and nothing is queued.
                case 2125:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 2126:
                    result_0 = 
                      (Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.LogicClosures.MappingSymbols.AddPreStats, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.StatementsControl)))
                      .apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.PrintWarning))
                      .apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.LogmMemberNotSup1000))
                      .crossCons((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Context))
                      .crossCons((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName))
                      .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals)
                      .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                    break;
                // 2124/2123 form ExpandAssignmentTail's not-TypeName branch and have the same body
                // as 2134/2133.
                case 2123:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 2124:
                    result_0 = 
                      (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ParentsMapIsNotMap))
                      .apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName))
                      .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                    break;
                // 2122/2121 invert ExpandAssignmentTail's TypeName test.
                case 2121:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 2122:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                // 2120/2119 are ExpandIntermediate's last step. 2120 is reached for a member not
                // from user and yields nil. 2119 runs ExpandSequence only when UsingExtensibility
                // holds and IsParentNotMap is true, going through 2112/2111 and then 2114/2113;
                // otherwise it yields nil.
                case 2119:
                    result_0 = 
                      (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.UsingExtensibility))
                      .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2112, 2111, this, env, globals))
                      .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2114, 2113, this, env, globals));
                    break;
                case 2120:
                    result_0 = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
                    break;
                // 2118/2117 invert the StIsFromUser result, so the 2120/2119 pair sees TRUE when
                // the member is not from user.
                case 2117:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 2118:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                // 2116/2115 choose how ExpandIntermediate queries StIsFromUser. For a MethodName
                // classification (2116) the handle comes from StGetMethodHandle with CompleteName
                // and the Ref's ParametersList. Otherwise (2115) the Ref's own Handle is used.
                // Both pass the Ref's ContextClassification as the second argument.
                case 2115:
                    result_0 = 
                      (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.StIsFromUser))
                      .apply(
                      (Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.LogicClosures.MappingSymbols.Handle, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref)))
                      .crossCons(
                      (Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.LogicClosures.MappingSymbols.ContextClassification, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref)))
                      .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
                    break;
                case 2116:
                    result_0 = 
                      (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.StIsFromUser))
                      .apply(
                      ((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.StGetMethodHandle))
                      .apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName))
                      .crossCons(
                      (Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.LogicClosures.MappingSymbols.ParametersList, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref)))
                      .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals))
                      .crossCons(
                      (Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.LogicClosures.MappingSymbols.ContextClassification, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref)))
                      .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
                    break;
                // 2114/2113 run ExpandSequence when the extensibility test held and give nil
                // otherwise.
                case 2113:
                    result_0 = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
                    break;
                case 2114:
                    result_0 = 
                      (ExpandSequence(env, globals));
                    break;
                // 2112/2111 yield IsParentNotMap when UsingExtensibility is true and FALSE
                // otherwise. IsParentNotMap was defined earlier by ExpandIntermediate.
                case 2111:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                case 2112:
                    result_0 = env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.IsParentNotMap);
                    break;
                // 2110/2109 come from ExpandSequenceItem. For a classification other than
                // TypeName, the LogmMemberNotSup1000 warning is queued through AddPreStats. For a
                // type the value is TRUE and nothing is queued.
                case 2109:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 2110:
                    result_0 = 
                      (Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.LogicClosures.MappingSymbols.AddPreStats, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.StatementsControl)))
                      .apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.PrintWarning))
                      .apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.LogmMemberNotSup1000))
                      .crossCons((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Context))
                      .crossCons((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName))
                      .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals)
                      .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                    break;
                // 2108/2107 invert ExpandSequenceItem's TypeName test.
                case 2107:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 2108:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                // 2106/2105 run ExpandEvalForm, which applies the map function to Expression, when
                // TheMapFunction is present; otherwise the value is TRUE.
                case 2105:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 2106:
                    result_0 = 
                      (ExpandEvalForm(env, globals));
                    break;
                // 2104/2103 turn ExpandDefinition's IsNull check on TheMapFunction into a
                // present/absent flag: null gives FALSE, anything else TRUE.
                case 2103:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 2104:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                // 2102/2101 come from ExpandEvalForm. A null Result sets TheMapFunction to nil;
                // otherwise the value is TRUE.
                case 2101:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 2102:
                    result_0 = 
                      (env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.TheMapFunction, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil));
                    break;
                // 2100/2099 set TheMapFunction to nil when the 2098/2097 step gave true, and give
                // TRUE otherwise.
                case 2099:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 2100:
                    result_0 = 
                      (env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.TheMapFunction, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil));
                    break;
                // 2098/2097 yield MethodOverrided when TheMapFunction is present and FALSE when it
                // is null.
                case 2097:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                case 2098:
                    result_0 = env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.MethodOverrided);
                    break;
                // 2096/2095 invert the IsNull test on TheMapFunction.
                case 2095:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 2096:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                // 2094/2093 pick the map function in ExpandDefinition. When the extensibility test
                // held, ExpandQuasiForm looks it up through GetExtensibilityMap. Otherwise
                // GetSingleMap is called with TmpCompleteName, so GetSingleMap also covers the
                // case where UsingExtensibility is off.
                case 2093:
                    result_0 = 
                      (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.GetSingleMap))
                      .apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.TmpCompleteName))
                      .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                    break;
                case 2094:
                    result_0 = 
                      (ExpandQuasiForm(env, globals));
                    break;
                // 2092/2091 try the extensibility lookup only for a MethodName classification
                // whose TmpCompleteName passes EvaluateMatchedTest, via 2090/2089. Without
                // UsingExtensibility the value is FALSE.
                case 2091:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                case 2092:
                    result_0 = 
                      (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.IsEqual))
                      .apply(
                      (Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.LogicClosures.MappingSymbols.ContextClassification, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref)))
                      .crossCons(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.MethodName)
                      .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)
                      .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2090, 2089, this, env, globals));
                    break;
                // 2090/2089 run EvaluateMatchedTest when the Ref's classification equals
                // MethodName and give FALSE otherwise.
                case 2089:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                case 2090:
                    result_0 = 
                      (EvaluateMatchedTest(env, globals));
                    break;
                // 2088/2087 store the negation of StIsFromUser as IsNotFromUser, so TRUE here
                // means the member is not from user.
                case 2087:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 2088:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                // 2086/2085 reset AliasCompleteName to EmptyString after 2084/2083 report a
                // non-empty alias. The alias is thus consumed into TmpCompleteName by this
                // definition, and the next one sees EmptyString unless the alias is set again.
                case 2085:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 2086:
                    result_0 = 
                      (env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.AliasCompleteName, Zenletia.PHPCA.LogicClosures.PrimitiveConstants.EmptyString));
                    break;
                // 2084/2083 report whether AliasCompleteName differs from EmptyString.
                case 2083:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 2084:
                    result_0 = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                // 2082/2081 choose TmpCompleteName: CompleteName when AliasCompleteName equals
                // EmptyString, and the alias otherwise.
                case 2081:
                    result_0 = env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.AliasCompleteName);
                    break;
                case 2082:
                    result_0 = env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName);
                    break;
                default:
                    break;
            }
            return result_0;
        }



        /// <summary>
        /// Matcher for closure id 3. It succeeds only on a one-element list, binding that element
        /// to Expression in a fresh frame. For example, (e) gives a frame with Expression bound to
        /// e, while nil or (e f) yields theEmptyStream, which apply treats as no match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleVariable(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                // The left test rejects nil and the right test rejects any list with a second
                // element.
                if (!Object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && Object.ReferenceEquals(exp.cdr, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                {
                    cframe = cframe.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.Expression, exp.car));
                    return cframe;
                }
                else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        
        /// <summary>
        /// Expander for closure id 3. It first defines Ref in the adjoined frame from ExtractRef
        /// applied to Expression. This must come before the return line, which reads Ref twice.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSingleVariable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ExtractRef).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Expression).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals))).forceAllSolutions();
                // MtMap3 receives three arguments in order: Ref, the value of Ref's
                // GetCompleteName member applied to an empty argument list, and Expression.
                return env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.MtMap3).apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref)).crossCons((Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.LogicClosures.MappingSymbols.GetCompleteName, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref))).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Expression).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
            }
        
        /// <summary>
        /// Matcher for closure id 2. A list of exactly three elements binds Ref, CompleteName and
        /// Exp in order, and any other length yields theEmptyStream. Unlike MatchDefinitionForm,
        /// the third part is bound as Exp, which is the name ExpandThreeParts reads.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchThreeParts(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                // The length is checked before any element is read, so the car steps below never
                // run on a short list.
                if (exp.Length() == 3)
                {
                    cframe = cframe.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref, exp.car));
                    exp = exp.cdr;
                    cframe = cframe.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName, exp.car));
                    exp = exp.cdr;
                    cframe = cframe.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.Exp, exp.car));
                    exp = exp.cdr;
                    return cframe;
                }
                else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        
        /// <summary>
        /// Forwards the three bound parts unchanged to MtMap4, in the order they were matched.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandThreeParts(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {return (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.MtMap4)).apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref)).crossCons((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName)).crossCons((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Exp)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);}
        
        /// <summary>
        /// Matcher for closure id 1. It takes Ref and CompleteName from the first two elements and
        /// requires exactly one more, which AddToFrame binds to Expression. The frame then passes
        /// through ExpandMatchResult's guard. A list shorter or longer than three fails before the
        /// guard runs. For example, (r n e) is kept when r equals IntegerZero or n equals
        /// EmptyString, and dropped otherwise.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBodyParts(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                if (!Object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                {
                    cframe = cframe.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref, exp.car));
                    exp = exp.cdr;
                }
                else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                
                // A second element must exist; a one-element list fails here.
                if (!Object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                {
                    cframe = cframe.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName, exp.car));
                    exp = exp.cdr;
                }
                else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                
                // Exactly one element must remain at this point, which makes the total length
                // three.
                if (!Object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && Object.ReferenceEquals(exp.cdr, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                    return ExpandMatchResult(AddToFrame(exp.car, cframe, env, globals), env, globals);
                else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        
        /// <summary>
        /// Filters a candidate frame through ExpandConditionResult's guard, which runs in env
        /// extended by that frame. An empty match stays empty. A single-valued guard outcome keeps
        /// the frame unless it is Globals.FALSE. A multi-valued outcome is flatmapped through call
        /// case 5, which keeps the frame for each non-FALSE value and drops it for FALSE. The value
        /// returned is the frame itself, or a stream of that frame, and never the guard value.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandMatchResult(Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (Object.ReferenceEquals(matchresult, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else
                {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
                    // Adjoining matchresult makes Ref and CompleteName visible to the guard's
                    // lookups.
                    result = ExpandConditionResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matchresult), globals);
                    
                    if (Object.ReferenceEquals(result, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                        result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    else
                      if (result.isSingletonStream())
                          if (!Object.ReferenceEquals(result, Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))
                            result = matchresult;
                          else result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                      else
                        {
                            // The state for case 5 is just matchresult, as the cast of state[0] in
                            // call shows.
                            result =                      
                            (result)
                            .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 5, matchresult));
                        }
                    return result;
                }
            }
        
        /// <summary>
        /// Guard for closure id 1: it is true when Ref equals IntegerZero or, failing that, when
        /// CompleteName equals EmptyString. The first IsEqual result goes to call case 4
        /// (ReduceFalseCondition). That step evaluates the second comparison only when the first
        /// gave FALSE, which makes this a short-circuit or.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandConditionResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                return ( env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.IsEqual)).apply( (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref))
                .crossCons((Zenletia.PHPCA.LogicClosures.PrimitiveConstants.IntegerZero)
                .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)
                .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 4, env, globals));
            }
        
        /// <summary>
        /// Binds Expression in the given frame and returns that frame as the match result; nothing
        /// is checked here.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddToFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                cframe = cframe.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.Expression, exp));
                return cframe;
            }
        
        /// <summary>
        /// First half of ExpandConditionResult's or. On FALSE it goes on to IsEqual of CompleteName
        /// and EmptyString, reduced by call case 3. Any other constant is returned as is, so a true
        /// first test skips the second.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceFalseCondition(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                // A symbolic value means the comparison did not reduce to a constant; this raises
                // UnknownErrorException instead of choosing a branch.
                if (arg.symbolicP()) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
                if (Object.ReferenceEquals(arg, Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))
                    return (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.IsEqual)).apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName)).crossCons((Zenletia.PHPCA.LogicClosures.PrimitiveConstants.EmptyString).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)
                    .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 3, env, globals));
                else return arg;
            }
        
        /// <summary>
        /// Second half of that or. It rejects symbolic values with UnknownErrorException, returns
        /// FALSE for FALSE and passes every other value through.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceConstantCondition(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (arg.symbolicP())   throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
                if (Object.ReferenceEquals(arg, Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))
                    return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                else return arg;
            }
        
        /// <summary>
        /// Body for closure id 1 once its guard has passed. It calls Wd with MappingLabel,
        /// Expression and ReturningMessage, then resets MtLastMapStatus to nil. The Wd call is
        /// forced first, so the reset follows it, and nil is returned whatever either call
        /// produced.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ClearPendingResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Wd))
                .apply(
                    (Zenletia.PHPCA.LogicClosures.PrimitiveConstants.MappingLabel)
                    .crossCons((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Expression))
                    .crossCons((Zenletia.PHPCA.LogicClosures.PrimitiveConstants.ReturningMessage)
                    .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals)
                .forceAllSolutions();
                (env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.MtLastMapStatus, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                .forceAllSolutions();
                return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
            
            }
        
        /// <summary>
        /// Matcher for closure id 0. An exactly three-element list binds Ref, CompleteName and
        /// Expression. Any other length gives theEmptyStream, which sends apply to its no-match
        /// handling.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchDefinitionForm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                if (exp.Length() == 3)
                { cframe = cframe.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref, exp.car));
                    exp = exp.cdr;
                    cframe = cframe.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName, exp.car));
                    exp = exp.cdr;
                    cframe = cframe.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.Expression, exp.car));
                    exp = exp.cdr;
                    return cframe;
                    
                }
                else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        
        /// <summary>
        /// Expander for closure id 0 and the main mapping flow. It saves CurrentStmtBeingMapped,
        /// ClassBeingMapped, the current source mapping name and classification, and
        /// CurrentMapCompleteNameWithAllInfo into Old* variables, then sets them for this
        /// definition. It finds a map function for TmpCompleteName, applies it to Expression, casts
        /// the result and hands it to ExpandSyntaxForm. Each statement is forced before the next
        /// one reads what it set. The restores come last, so the caller sees the earlier values
        /// again.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandDefinition(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.OldCurrentStmtBeingMapped, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CurrentStmtBeingMapped)))
                .forceAllSolutions();
                ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.TmpCompleteName, 
                (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.IsEqual))
                .apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.AliasCompleteName))
                .crossCons((Zenletia.PHPCA.LogicClosures.PrimitiveConstants.EmptyString)
                .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)
                .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2082, 2081, this, env, globals))))
                .forceAllSolutions();
                (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.IsEqual)).apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.AliasCompleteName)).crossCons((Zenletia.PHPCA.LogicClosures.PrimitiveConstants.EmptyString).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)
                    .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2084, 2083, this, env, globals))
                    .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2086, 2085, this, env, globals))
                    .forceAllSolutions();
                (env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CurrentStmtBeingMapped, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Expression)))
                .forceAllSolutions();
                (env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.MtLastMapStatus, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                .forceAllSolutions();
                (Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.LogicClosures.MappingSymbols.GetHandle, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref))).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals)
                .forceAllSolutions();
                ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.IsNotFromUser,
                (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.StIsFromUser))
                .apply((Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.LogicClosures.MappingSymbols.Handle, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref)))
                .crossCons((Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.LogicClosures.MappingSymbols.ContextClassification, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref)))
                .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)
                .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2088, 2087, this, env, globals))))
                .forceAllSolutions();
                // By this point TmpCompleteName holds the alias when AliasCompleteName differed
                // from EmptyString, and CompleteName otherwise. The alias has been reset to
                // EmptyString. GetHandle has been called on Ref, and IsNotFromUser holds the
                // negation of StIsFromUser for the Ref's Handle and ContextClassification.
                // AddReferences now records CompleteName.
                env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.AddReferences).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
                // Writes a debug trace made of MappingLabel followed by CompleteName, joined by
                // StringAppend.
                env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.WriteDebug).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.StringAppend).apply((Zenletia.PHPCA.LogicClosures.PrimitiveConstants.MappingLabel).crossCons(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
                // Writes a second trace with the value of Eval called with Expression and an empty
                // list. Eval therefore runs here, before any map function is looked up or applied.
                env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.WriteDebug).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Eval).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Expression).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil.crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
                ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.OldClassBeingMapped, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ClassBeingMapped)))
                .forceAllSolutions();
                (env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ClassBeingMapped, (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.DollarId)).apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.GetLeftSide)).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals))).forceAllSolutions();
                // ClassBeingMapped has just been saved and replaced by DollarId of the left side
                // of CompleteName, and that object now gets TypeName as its context
                // classification. Next, Result is defined as nil and Context is set from
                // SelectSyntaxKind. The source mapping name and classification switch to
                // CompleteName and Context, MapDefinedAtUserLevel is set to FALSE, and
                // CurrentMapCompleteNameWithAllInfo comes from RefToCompleteNameStringInfo.
                // TheMapFunction is then chosen through pairs 2092/2091 and 2094/2093.
                Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.LogicClosures.MappingSymbols.SetContextClassification, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ClassBeingMapped)).apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.TypeName)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
                ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Result, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                .forceAllSolutions();
                ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Context, SelectSyntaxKind(env, globals)))
                .forceAllSolutions();
                ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.OldCurrentSourceMappingCompleteName, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CurrentSourceMappingCompleteName)))
                .forceAllSolutions();
                ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.OldCurrentSourceMappingContextClassification, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CurrentSourceMappingContextClassification)))
                .forceAllSolutions();
                (env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CurrentSourceMappingCompleteName, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName)))
                .forceAllSolutions();
                (env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CurrentSourceMappingContextClassification, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Context)))
                .forceAllSolutions();
                ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.MapDefinedAtUserLevel, Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))
                .forceAllSolutions();
                ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.OldMapCompleteNameWithAllInfo, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CurrentMapCompleteNameWithAllInfo)))
                .forceAllSolutions();
                (env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CurrentMapCompleteNameWithAllInfo, 
                (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.RefToCompleteNameStringInfo))
                .apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName))
                .crossCons((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref))
                .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)))
                .forceAllSolutions();
                ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.TheMapFunction, 
                (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.UsingExtensibility))
                .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2092, 2091, this, env, globals))
                .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2094, 2093, this, env, globals))))
                .forceAllSolutions();
                ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.MethodOverrided, Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))
                .forceAllSolutions();
                (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.IsNull)).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.TheMapFunction).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)
                .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2096, 2095, this, env, globals))
                .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2098, 2097, this, env, globals))
                .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2100, 2099, this, env, globals))
                .forceAllSolutions();
                (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.IsNull)).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.TheMapFunction).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)
                .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2104, 2103, this, env, globals))
                .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2106, 2105, this, env, globals))
                .forceAllSolutions();
                (env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Result, (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.GetCastedResult)).apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Result))
                .crossCons((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Expression))
                .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)))
                .forceAllSolutions();
                ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Result2, ExpandSyntaxForm(env, globals)))
                .forceAllSolutions();
                (env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CurrentSourceMappingCompleteName,env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.OldCurrentSourceMappingCompleteName)))
                .forceAllSolutions();
                (env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CurrentSourceMappingContextClassification,env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.OldCurrentSourceMappingContextClassification)))
                .forceAllSolutions();
                (env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ClassBeingMapped,env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.OldClassBeingMapped)))
                .forceAllSolutions();
                (env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CurrentMapCompleteNameWithAllInfo,env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.OldMapCompleteNameWithAllInfo)))
                .forceAllSolutions();
                
                // Before ExpandSyntaxForm ran, TheMapFunction was cleared if it was present while
                // MethodOverrided held. A present map function was applied to Expression by
                // ExpandEvalForm, and Result went through GetCastedResult with Expression. Result2
                // is read only after the four restores.
                return env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Result2);
            }
        
        /// <summary>
        /// Dispatches on the head of TheMapFunction's value. A head equal to Compound.nil matches
        /// MatchEmptyBody and goes to ExpandIntermediate, the path for members without a map
        /// function. Any other head is bound as MapFunction by MatchFrameBinding, which has no
        /// failure branch, and then ExpandFormTail inspects Result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSyntaxForm(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.TheMapFunction).getHead();
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
                
                
                Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                
                // MatchEmptyBody returns theEmptyStream for any non-nil head, so a failed
                // empty-body match is the usual case when a map function exists.
                if (Object.ReferenceEquals((result = MatchEmptyBody(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                    if(!Object.ReferenceEquals((result = MatchFrameBinding(expr,Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                    {
                        // getHead takes the frame out of the match result before it is adjoined.
                        env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead());
                        return ExpandFormTail(env, globals);
                        
                    } else return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                else
                {
                    env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead());
                    return ExpandIntermediate(env, globals);
                }
            }
        
        /// <summary>
        /// Tail for a member with a map function. It writes the ResultMapLabel debug line and
        /// classifies Result through ExpandBodyForms, discarding that method's value. It then
        /// restores CurrentStmtBeingMapped from the copy ExpandDefinition saved and returns Result.
        /// Each not-map marker expander sets Result to nil; ExpandNoMatch leaves it unchanged.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandFormTail(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.WriteDebug))
                .apply((Zenletia.PHPCA.LogicClosures.PrimitiveConstants.CachedCompoundB ?? (Zenletia.PHPCA.LogicClosures.PrimitiveConstants.CachedCompoundB = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.PHPCA.LogicClosures.PrimitiveConstants.ResultMapLabel,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) , null, globals)
                .forceAllSolutions();
                // The ResultMapLabel list was built on first use and cached in
                // PrimitiveConstants.CachedCompoundB, so later calls reuse it. ExpandBodyForms is
                // forced so its warnings and status change happen before Result is read below.
                ExpandBodyForms(env, globals)
                .forceAllSolutions();
                (env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CurrentStmtBeingMapped, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.OldCurrentStmtBeingMapped)))
                .forceAllSolutions();
                return env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Result);

            }
        
        /// <summary>
        /// Classifies the head of Result against the not-map marker shapes, in this order: the bare
        /// NotMap symbol (or a typed expression wrapping it), NotMap with no arguments, NotMap with
        /// exactly two arguments, InternalNotMap with no arguments, and CustomNotMap with an error
        /// code and any parameters. A match adjoins its bindings and runs the paired expander. Any
        /// other head goes to ExpandNoMatch.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandBodyForms(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                // Only the head of Result is classified.
                Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Result).getHead();
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
                Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                
                if (!Object.ReferenceEquals((result = MatchQuoteForm(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                {
                    env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead());
                    return ExpandAssignmentTail(env, globals);
                    
                }
                else if(!Object.ReferenceEquals((result = MatchCallForm(expr, cframe, env, globals)), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                {
                    env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead());
                    return ExpandLambdaTail(env, globals);
                    
                }
                else if(!Object.ReferenceEquals((result = MatchLambdaForm(expr, cframe, env, globals)), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                {
                    env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead());
                    return ExpandBindingsTail(env, globals);
                    
                }
                else if(!Object.ReferenceEquals((result = MatchLetBodies(expr, cframe, env, globals)), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                {
                    env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead());
                    return ExpandLetTail(env, globals);
                    
                }
                else if(!Object.ReferenceEquals((result = MatchLetBindings(expr, cframe, env, globals)), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                {
                    env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead());
                    return ExpandMatchedPattern(env, globals);
                    
                }
                else
                {
                    // No marker shape matched; env is adjoined with what getHead gives for
                    // PairFrame.nil before ExpandNoMatch runs.
                    result = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                    env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead());
                    return ExpandNoMatch(env, globals);
                    
                }
            }
        
        /// <summary>
        /// Result holds an ordinary mapping result. MtLastMapStatus is reset to nil and Result is
        /// written to the debug log. Result itself is left as it is, so ExpandFormTail returns it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandNoMatch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                
                env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.MtLastMapStatus, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                 .forceAllSolutions();
                return env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.WriteDebug)
                .apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Result).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
            }
        
        /// <summary>
        /// Handles (CustomNotMap code params...). It queues, through AddPreStats, a PrintWarning
        /// whose argument list is ErrorCode consed onto Params.crossAppend(nil). It then marks
        /// MtLastMapStatus as NotMap, logs CustomNotMapPrefix with CompleteName and sets Result to
        /// nil. For example, (CustomNotMap c p q) binds ErrorCode to c and Params to the segment
        /// covering p and q.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandMatchedPattern(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.LogicClosures.MappingSymbols.AddPreStats, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.StatementsControl)).apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.PrintWarning)).apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ErrorCode)).crossCons((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Params)).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)
                .forceAllSolutions();
                env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.MtLastMapStatus, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.NotMap))
                .forceAllSolutions();
                env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.WriteDebug).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.StringAppend).apply((Zenletia.PHPCA.LogicClosures.PrimitiveConstants.CustomNotMapPrefix).crossCons(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)
                .forceAllSolutions();
                // Clearing Result makes ExpandFormTail return nil for a custom not-map marker.
                return env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Result, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
            }
        
        /// <summary>
        /// Checks for a compound whose functor is CustomNotMap; a null from
        /// wfeFunctorCheckExpression means no match. The arguments after the functor go to
        /// MatchLetBindingList.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLetBindings(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                
                if (!Object.ReferenceEquals((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Zenletia.PHPCA.LogicClosures.MappingSymbols.CustomNotMap)), null))
                    return MatchLetBindingList(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        
        /// <summary>
        /// Requires at least one argument and binds it to ErrorCode, so (CustomNotMap) alone fails.
        /// The rest of the list, possibly empty, becomes Params.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLetBindingList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (!Object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                {
                    cframe = cframe.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.ErrorCode, exp.car));
                    exp = exp.cdr;
                }
                else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                
                return MakeBindingSegment(exp, exp, cframe, env, globals);
            }
        
        /// <summary>
        /// Binds Params to a SegmentAtom that runs from exp to the end of the list, so all
        /// remaining arguments are held as one value.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MakeBindingSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                
                cframe = cframe.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.Params, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
                return cframe;
            }
        
        /// <summary>
        /// Handles (InternalNotMap). It marks MtLastMapStatus as NotMap, logs InternalNotMapPrefix
        /// with CompleteName and sets Result to nil. Unlike the other marker tails, it queues no
        /// warning.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandLetTail(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.MtLastMapStatus, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.NotMap))
                 .forceAllSolutions();
                env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.WriteDebug).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.StringAppend).apply((Zenletia.PHPCA.LogicClosures.PrimitiveConstants.InternalNotMapPrefix).crossCons(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)
                .forceAllSolutions();
                return env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Result, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
            }
        
        /// <summary>
        /// Matches InternalNotMap as functor with no arguments; any extra argument makes
        /// MatchEmptyList fail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLetBodies(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                
                if (!Object.ReferenceEquals((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Zenletia.PHPCA.LogicClosures.MappingSymbols.InternalNotMap)), null))
                    return MatchEmptyList(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        
        /// <summary>
        /// Succeeds only on Compound.nil and returns the frame unchanged.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptyList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (Object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                    return cframe;
                else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        
        /// <summary>
        /// Handles (NotMap index key). For a classification other than TypeName it first evaluates
        /// ParentsMapIsNotMap on CompleteName (pairs 2132/2131 and 2134/2133) and forces and drops
        /// that value. It then queues PrintWarningExt with Index and Key through AddPreStats, marks
        /// MtLastMapStatus as NotMap, logs ExtensibilityNotMapPrefix with CompleteName and sets
        /// Result to nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandBindingsTail(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.IsEqual))
                .apply((Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.LogicClosures.MappingSymbols.ContextClassification, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref)))
                .crossCons((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.TypeName)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)
                .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2132, 2131, this, env, globals))
                .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2134, 2133, this, env, globals))
                .forceAllSolutions();
                (Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.LogicClosures.MappingSymbols.AddPreStats, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.StatementsControl)))
                .apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.PrintWarningExt))
                .apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Index))
                .crossCons((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Key))
                .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)
                .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)
                .forceAllSolutions();
                // The status is set after the warning is queued. ExpandNoMatch is the only
                // ExpandBodyForms branch that sets MtLastMapStatus to nil instead of NotMap.
                env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.MtLastMapStatus, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.NotMap))
                .forceAllSolutions();
                // The log line is ExtensibilityNotMapPrefix joined with CompleteName by
                // StringAppend, the same text ExpandLambdaTail and ExpandSequence write.
                env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.WriteDebug).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.StringAppend).apply((Zenletia.PHPCA.LogicClosures.PrimitiveConstants.ExtensibilityNotMapPrefix).crossCons(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)
                .forceAllSolutions();
                return env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Result, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
            }
        
        /// <summary>
        /// Matches NotMap as functor and passes its arguments to MatchLambdaParams, which needs
        /// exactly two.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLambdaForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (!Object.ReferenceEquals((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Zenletia.PHPCA.LogicClosures.MappingSymbols.NotMap)), null))
                    return MatchLambdaParams(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        
        /// <summary>
        /// Binds Index and Key from a two-element argument list, and any other count fails. For
        /// example, (NotMap i k) binds Index to i and Key to k.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLambdaParams(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (exp.Length() == 2)
                {
                    cframe = cframe.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.Index, exp.car));
                    exp = exp.cdr;
                    cframe = cframe.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.Key, exp.car));
                    exp = exp.cdr;
                    return cframe;
                    
                }
                else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        
        /// <summary>
        /// Handles (NotMap) with no arguments. It runs the same optional ParentsMapIsNotMap
        /// evaluation as ExpandBindingsTail, here through pairs 2128/2127 and 2130/2129. It then
        /// queues the LogmMemberNotSup1000 PrintWarning with Context and CompleteName, marks
        /// MtLastMapStatus as NotMap, logs ExtensibilityNotMapPrefix and sets Result to nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandLambdaTail(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.IsEqual))
                .apply((Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.LogicClosures.MappingSymbols.ContextClassification, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref)))
                .crossCons((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.TypeName)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)
                .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2128, 2127, this, env, globals))
                .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2130, 2129, this, env, globals))
                .forceAllSolutions();
                (Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.LogicClosures.MappingSymbols.AddPreStats, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.StatementsControl)))
                .apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.PrintWarning)).apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.LogmMemberNotSup1000))
                .crossCons((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Context))
                .crossCons((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName))
                .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals)
                .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)
                .forceAllSolutions();
                env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.MtLastMapStatus, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.NotMap))
                .forceAllSolutions();
                env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.WriteDebug).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.StringAppend).apply((Zenletia.PHPCA.LogicClosures.PrimitiveConstants.ExtensibilityNotMapPrefix).crossCons(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)
                .forceAllSolutions();
                return env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Result, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
                
            }
        
        /// <summary>
        /// Matches NotMap as functor with an empty argument list, checked by MatchEmptyCall.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCallForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (!Object.ReferenceEquals((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Zenletia.PHPCA.LogicClosures.MappingSymbols.NotMap)), null))
                    return MatchEmptyCall(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        
        /// <summary>
        /// Succeeds only when nothing follows the functor.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptyCall(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (Object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                    return cframe;
                else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        
        /// <summary>
        /// Handles the bare NotMap marker. Pairs 2122/2121 and 2124/2123 evaluate
        /// ParentsMapIsNotMap for non-type members and drop the value. The warning test is
        /// IsNotFromUser or MapDefinedAtUserLevel. Call case 2 returns a non-FALSE IsNotFromUser
        /// directly and reads MapDefinedAtUserLevel through case 1 only on FALSE. Pair 2126/2125
        /// then queues the warning. The method ends like the other marker tails, logging with
        /// NotMapPrefix.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandAssignmentTail(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.IsEqual))
                .apply((Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.LogicClosures.MappingSymbols.ContextClassification, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref)))
                .crossCons((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.TypeName)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)
                .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2122, 2121, this, env, globals))
                .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2124, 2123, this, env, globals))
                .forceAllSolutions();
                (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.IsNotFromUser))
                .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, env, globals))
                .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2126, 2125, this, env, globals))
                .forceAllSolutions();
                // The status changes only after the optional warning, so AddPreStats has already
                // received it when NotMap is recorded.
                env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.MtLastMapStatus, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.NotMap))
                .forceAllSolutions();
                env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.WriteDebug).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.StringAppend).apply((Zenletia.PHPCA.LogicClosures.PrimitiveConstants.NotMapPrefix).crossCons(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)
                .forceAllSolutions();
                return env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Result, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
            }
        
        /// <summary>
        /// First half of the or in ExpandAssignmentTail. Symbolic values raise
        /// UnknownErrorException. FALSE defers to MapDefinedAtUserLevel, reduced by call case 1,
        /// and any other value is the answer.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceIfConstant(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (arg.symbolicP()) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
                if (Object.ReferenceEquals(arg, Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))
                    return (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.MapDefinedAtUserLevel)).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, env, globals));
                else return arg;
            }
        
        /// <summary>
        /// Second half of that or. It rejects symbolic values and otherwise returns its argument,
        /// FALSE included.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceIfCondition(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (arg.symbolicP())       throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
                if (Object.ReferenceEquals(arg, Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))
                    return (Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
                else return arg;
            }

        /// <summary>
        /// Succeeds when expr equals the NotMap symbol, or is a typed expression whose inner
        /// expression equals it. The frame comes back without new bindings.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchQuoteForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                
                // Because the ifs are nested, theEmptyStream is returned only when both the direct
                // comparison and the typed comparison fail.
                if (!expr.equalp(Zenletia.PHPCA.LogicClosures.MappingSymbols.NotMap))
                    if (!expr.typedExpressionp () ||
                        !expr.getExpression().equalp(Zenletia.PHPCA.LogicClosures.MappingSymbols.NotMap))
                        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return cframe;
            }
        
        /// <summary>
        /// Binds MapFunction to expr and returns the frame. There is no failure branch, so
        /// ExpandSyntaxForm takes ExpandFormTail for every non-nil head.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFrameBinding(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {    
                Zenletia.Kablok.Runtime.evaluator.environments.Binding current = new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.MapFunction,expr);
                cframe = cframe.addBinding(current);
                return cframe;
            }
        
        /// <summary>
        /// Path for a member whose map-function head is nil. It defines IsParentNotMap first,
        /// because case 2112 reads it later in the chain, and then restores CurrentStmtBeingMapped.
        /// Next it asks StIsFromUser, using a method handle for a MethodName classification
        /// (2116/2115), and inverts the answer (2118/2117). A member not from user yields nil. A
        /// member from user runs ExpandSequence when UsingExtensibility and IsParentNotMap both
        /// hold, and yields nil otherwise (2120/2119).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandIntermediate(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                
                ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.IsParentNotMap, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ParentsMapIsNotMap).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)))
                .forceAllSolutions();
                (env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CurrentStmtBeingMapped, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.OldCurrentStmtBeingMapped)))
                    .forceAllSolutions();
                return (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.IsEqual)).apply((Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.LogicClosures.MappingSymbols.ContextClassification, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref)))
                .crossCons((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.MethodName)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)
                .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2116, 2115, this, env, globals))
                .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2118, 2117, this, env, globals))
                .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2120, 2119, this, env, globals));
            }
        
        /// <summary>
        /// Looks up the parent's map: ParentMap is GetSingleMap applied to the left side of
        /// CompleteName. ExpandSequenceItem may queue a warning. The member is then marked NotMap
        /// and logged with ExtensibilityNotMapPrefix, and nil is returned whatever
        /// ExpandSequenceItem produced.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSequence(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ParentMap, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.GetSingleMap).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.GetLeftSide).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)))
                .forceAllSolutions();
                // ParentMap must be defined before this call, because ExpandSequenceItem applies
                // it.
                ExpandSequenceItem(env, globals)
                .forceAllSolutions();
                (env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.MtLastMapStatus, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.NotMap)))
                .forceAllSolutions();
                (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.WriteDebug)).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.StringAppend).apply((Zenletia.PHPCA.LogicClosures.PrimitiveConstants.ExtensibilityNotMapPrefix).crossCons(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)
                .forceAllSolutions();
                return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
            }

        /// <summary>
        /// Applies ParentMap to DollarId of the left side of CompleteName and inspects the head of
        /// the answer. (NotMap) with no arguments queues the LogmMemberNotSup1000 warning unless
        /// the classification equals TypeName (pairs 2108/2107 and 2110/2109). (NotMap index key)
        /// queues PrintWarningExt with Index and Key. Any other head gives FALSE, which
        /// ExpandSequence ignores.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSequenceItem(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                // The argument chain runs from CompleteName to its left side, then through
                // DollarId, and the result becomes the single argument to ParentMap.
                Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ParentMap).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.DollarId).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.GetLeftSide).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).getHead();
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
                Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                if(!Object.ReferenceEquals((result = MatchNamedForm(expr, cframe, env, globals)), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                {
                    env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead());
                    return (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.IsEqual)).apply((Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.LogicClosures.MappingSymbols.ContextClassification, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref)))
                    .crossCons((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.TypeName)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)
                    .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2108, 2107, this, env, globals))
                    .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2110, 2109, this, env, globals));
                }
                else if(!Object.ReferenceEquals((result = MatchLetrecForm(expr, cframe, env, globals)), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                {
                    env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead());
                    return (Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.LogicClosures.MappingSymbols.AddPreStats, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.StatementsControl)))
                    .apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.PrintWarningExt)).apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Index))
                    .crossCons(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Key).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                    
                } else return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                               
            }
        
        /// <summary>
        /// Matches the NotMap functor with exactly two arguments, which MatchTwoArgs binds to Index
        /// and Key. It is tried after MatchNamedForm, but the two differ in argument count, so only
        /// one can match a given head.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLetrecForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                
                if (!Object.ReferenceEquals((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Zenletia.PHPCA.LogicClosures.MappingSymbols.NotMap)), null))
                    return MatchTwoArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        
        /// <summary>
        /// Uses the same binding rule as MatchLambdaParams: first element to Index, second to Key,
        /// and only for a length of two.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTwoArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (exp.Length() == 2)
                {
                    cframe = cframe.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.Index, exp.car));
                    exp = exp.cdr;
                    
                    cframe = cframe.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.Key, exp.car));
                    exp = exp.cdr;
                    return cframe;
                    
                }
                else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        
        /// <summary>
        /// Matches the NotMap functor with no arguments.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNamedForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (!Object.ReferenceEquals((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Zenletia.PHPCA.LogicClosures.MappingSymbols.NotMap)), null))
                    return MatchNamedTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        
        /// <summary>
        /// Succeeds only when nothing follows the functor.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNamedTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (Object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                    return cframe;
                else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        
        /// <summary>
        /// Succeeds with no bindings only when expr is Compound.nil itself, compared by reference.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptyBody(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (!Object.ReferenceEquals(expr, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else return cframe;
            }
        
        /// <summary>
        /// Applies TheMapFunction to Expression and stores the value in Result, then checks Result
        /// with IsNull. Pair 2102/2101 sets TheMapFunction to nil when Result is null and gives
        /// TRUE otherwise.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandEvalForm(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                (env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Result, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.TheMapFunction).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Expression).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)))
                .forceAllSolutions();
                return (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.IsNull)).apply((env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Result)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)
                .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2102, 2101, this, env, globals));
            }
        
        /// <summary>
        /// Returns TRUE when the head of TmpCompleteName is a StringAtom containing at least one
        /// CharDot character, and FALSE otherwise. Only whether MatchStringLiteral finds a match
        /// matters; its bindings are dropped. For example, characters x, CharDot, y match at the
        /// second position and give TRUE. A string without CharDot tries every position, reaches
        /// the empty list and gives FALSE.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateMatchedTest(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                
                // Only the head of TmpCompleteName is tested.
                Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.TmpCompleteName).getHead();
                Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
                
                if(!Object.ReferenceEquals((result = MatchStringLiteral(expr, cframe, env, globals)), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                    return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                else
                {
                    result = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                    return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                }
            }
        
        /// <summary>
        /// Any expression that is not a StringAtom fails at once. A StringAtom is turned into a
        /// list of characters and scanned by MatchCharList.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringLiteral(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
                    return MatchCharList(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(), cframe, env, globals);
                else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        

        
        /// <summary>
        /// Starts the segment scan with both the current position and the segment start at the head
        /// of the character list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCharList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {return MatchSegmentLoop(exp, exp, cframe, env, globals);}
        
        /// <summary>
        /// Scans for a split of the list. S1 is the segment from iseg up to the current position,
        /// and S2, bound by MatchSegmentStart, is everything after a CharDot found there. At the
        /// first matching position, the result is interleaved with a promise for call case 0, which
        /// restarts one element further on, so later splits come out lazily. For example, x,
        /// CharDot, y, CharDot, z first gives S1 = x and S2 = y CharDot z, and the promise can then
        /// yield S1 = x CharDot y and S2 = z.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentLoop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                
                // cframe1 keeps the frame from before S1 was added, so the promise restarts from a
                // frame without this call's S1 binding.
                Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe1 = cframe;
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchstream = null;
                // One SegmentAtom is made per call, and setEnd moves its end in place as exp
                // advances. The S1 binding therefore shows the current prefix whenever
                // MatchSegmentStart is tried.
                Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segmentResult = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
                cframe = cframe.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.S1, segmentResult));
                for(;!Object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
                     exp = exp.cdr, segmentResult.setEnd(exp))
                if(!Object.ReferenceEquals((matchstream = MatchSegmentStart(exp, cframe, env, globals)), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                {
                    return
                    (matchstream)
                    .interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 0, exp, iseg, cframe1, env, globals));
                }
                
                // This is reached with exp at Compound.nil, where MatchSegmentStart fails, so an
                // empty list or a list without CharDot gives theEmptyStream.
                return MatchSegmentStart(exp, cframe, env, globals);
            }
        
        /// <summary>
        /// Succeeds when the current element equals CharDot and binds the elements after it to S2.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentStart(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (!Object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) &&
                    exp.car.equalp(Zenletia.PHPCA.LogicClosures.PrimitiveConstants.CharDot)) exp = exp.cdr;
                else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return MakeSegmentBinding(exp, exp, cframe, env, globals);
            }
        
        /// <summary>
        /// Binds S2 to a SegmentAtom that runs from exp to the end of the list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MakeSegmentBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                cframe = cframe.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.S2, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
                return cframe;
            }
        
        /// <summary>
        /// Calls GetExtensibilityMap with Ref, TmpCompleteName and the Ref's ContextClassification
        /// and inspects the head of the answer. A head of the form (Epair f level) binds MapFunc
        /// and UserLevel and goes to ExpandQuasiTail. Any other head yields FALSE, which
        /// ExpandDefinition stores as TheMapFunction.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandQuasiForm(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.GetExtensibilityMap).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref).crossCons(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.TmpCompleteName).crossCons((Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.LogicClosures.MappingSymbols.ContextClassification, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref))).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).getHead();
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
                Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                if(!Object.ReferenceEquals((result = MatchQuasiForm(expr, cframe, env, globals)), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                {
                    env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead());
                    return ExpandQuasiTail(env, globals);
                    
                } else return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
            }
        
        /// <summary>
        /// Records UserLevel in MapDefinedAtUserLevel, which ExpandAssignmentTail later reads in
        /// its warning test, and returns MapFunc as the map function.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandQuasiTail(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                (env.setVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.MapDefinedAtUserLevel, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.UserLevel)))
                .forceAllSolutions();
                return env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.MapFunc);
            }
        
        /// <summary>
        /// Requires Epair as functor and passes its arguments to MatchQuasiArgs.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchQuasiForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (!Object.ReferenceEquals((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Zenletia.PHPCA.LogicClosures.MappingSymbols.Epair)), null))
                    return MatchQuasiArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        
        /// <summary>
        /// Needs exactly two arguments: the first becomes MapFunc and the second UserLevel.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchQuasiArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (exp.Length() == 2)
                {
                    cframe = cframe.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.MapFunc, exp.car));
                    exp = exp.cdr;
                    cframe = cframe.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.UserLevel, exp.car));
                    exp = exp.cdr;
                    return cframe;
                    
                } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }

        /// <summary>
        /// Maps the head of the Ref's ContextClassification to a context token. TypeName gives
        /// IdsClassUpperContextToken, ConstructorName gives IdsConstructorUpperContextToken,
        /// MethodName gives IdsMethodUpperContextToken, and anything else gives
        /// IdsFieldUpperContextToken. The checks run in that order, and no matcher adds bindings.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SelectSyntaxKind(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                
                // The classification is obtained through MUtils.the_sexecuting on Ref, and only
                // its head is matched.
                Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.LogicClosures.MappingSymbols.ContextClassification, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Ref)).getHead();
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
                Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil ;
                if(!Object.ReferenceEquals((result = MatchFirstKeyword(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                {
                    env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead());
                    return (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.IdsClassUpperContextToken));
                }
                else if(!Object.ReferenceEquals((result = MatchThirdKeyword(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                {
                    env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead());
                    return (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.IdsConstructorUpperContextToken));
                }
                else if(!Object.ReferenceEquals((result = MatchFourthKeyword(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                {
                    env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead());
                    return (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.IdsMethodUpperContextToken));
                }
                else
                {
                    result = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                    env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead());
                    return (env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.IdsFieldUpperContextToken));
                }
            }
        
        /// <summary>
        /// Succeeds when expr is MethodName, or a typed expression wrapping it, and returns the
        /// frame unchanged.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFourthKeyword(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (!expr.equalp (Zenletia.PHPCA.LogicClosures.MappingSymbols.MethodName)
                    && (!expr.typedExpressionp()
                        || !expr.getExpression().equalp (Zenletia.PHPCA.LogicClosures.MappingSymbols.MethodName)))
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return cframe;
            }
        
        /// <summary>
        /// Succeeds when expr is ConstructorName, or a typed expression wrapping it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchThirdKeyword(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (!expr.equalp (Zenletia.PHPCA.LogicClosures.MappingSymbols.ConstructorName)
                    && (!expr.typedExpressionp()
                        || !expr.getExpression().equalp (Zenletia.PHPCA.LogicClosures.MappingSymbols.ConstructorName)))
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return cframe;
            }

        /// <summary>
        /// Succeeds when expr is TypeName, or a typed expression wrapping it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstKeyword(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (!expr.equalp (Zenletia.PHPCA.LogicClosures.MappingSymbols.TypeName)
                    && (!expr.typedExpressionp()
                        || !expr.getExpression().equalp (Zenletia.PHPCA.LogicClosures.MappingSymbols.TypeName)))
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return cframe;
            }
        /// <summary>
        /// Continuation entry point for the GenericInternalFunction and GenericPromise objects
        /// created in this class. The label picks the step, and state holds the extra constructor
        /// arguments in order, as the casts show. arg is the value being continued. Case 0 resumes
        /// MatchSegmentLoop, and cases 1 to 4 are the reducers of the two short-circuit ors. Case 5
        /// keeps or drops a matched frame, and case 6 runs ClearPendingResult for one frame of a
        /// CallXOperator match.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(Int32 label, System.Object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result_1 = null;
            switch (label)
            {
                // state[0] is the position where the last split was found, so its cdr continues
                // after it, while iseg, cframe1, env and globals are reused.
                case 0:
                    result_1 = 
                      (MatchSegmentLoop(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]));
                    break;
                // Case 1 finishes ExpandAssignmentTail's or with the MapDefinedAtUserLevel value.
                case 1:
                    result_1 = 
                      (ReduceIfCondition(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]));
                    break;
                // Case 2 starts that or with the IsNotFromUser value.
                case 2:
                    result_1 = 
                      (ReduceIfConstant(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]));
                    break;
                // Case 3 finishes ExpandConditionResult's or with the CompleteName comparison.
                case 3:
                    result_1 = 
                      (ReduceConstantCondition(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]));
                    break;
                // Case 4 starts that or with the Ref comparison.
                case 4:
                    result_1 = 
                      (ReduceFalseCondition(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]));
                    break;
                // A non-FALSE guard value keeps the frame stored in state[0]. FALSE returns
                // theEmptyStream at once, dropping the frame from the flatmapped stream.
                case 5:
                    if(!Object.ReferenceEquals(arg, Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))
                        result_1 = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)state[0];
                    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
                // Uses the closure's own env, not one from state, extended by the frame in arg.
                // The adjoined environment passes through the static
                // InternalFunction.addjoinresult on its way to ClearPendingResult, and state[0]
                // holds the globals.
                case 6:
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin( (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                    result_1 = 
                      (ClearPendingResult(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]));
                    break;
            }
            // A label outside 0 to 6 returns null.
            return result_1;
        }
        /// <summary>
        /// Selects the rule body in apply: 0 is the definition form, 1 the guarded clear, 2 the
        /// three-part MtMap4 form and 3 the single-expression MtMap3 form.
        /// </summary>
        private Int32 closureid = 0;
        /// <summary>
        /// cid fixes the rule body for the life of the closure, and env goes to ClosureAtom, which
        /// supplies the env that apply and call read.
        /// </summary>
        public SyntaxRuleClosure(Int32 cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) { closureid = cid; }
        /// <summary>
        /// Runs the rule chosen by closureid: the matcher checks args, and on success the expander
        /// runs in env adjoined with the match frame. exp carries the calling context. When exp is
        /// the CallXOperator marker, a failed match returns theEmptyStream and closure 1 keeps its
        /// match as a stream flatmapped through call case 6. With no match and any other exp, a
        /// SymbolAtom is returned and anything else raises OutOfTheLanguageException. An unknown
        /// closureid returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable exptmp = null;
            
            switch (closureid)
            {
                // Closure 3 handles a one-element argument list.
                case 3:
                    exptmp = MatchSingleVariable(args, env, globals);
                    if (!Object.ReferenceEquals(exptmp, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                        result = 
                        (ExpandSingleVariable(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)exptmp.getHead()), globals));
                    break;
                // Closure 2 handles a three-element list forwarded to MtMap4.
                case 2:
                    exptmp = MatchThreeParts(args, env, globals);
                    if (!Object.ReferenceEquals(exptmp, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                        result =
                        (ExpandThreeParts(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)exptmp.getHead()), globals));
                    break;
                case 1:
                    exptmp = MatchBodyParts(args, env, globals);
                    // Closure 1's match may be a stream of frames from the guard. Outside a
                    // CallXOperator call only the head frame is used. Under CallXOperator each
                    // frame is handled lazily by call case 6.
                    if (!Object.ReferenceEquals(exptmp, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                        if (!Object.ReferenceEquals(exp, Zenletia.PHPCA.LogicClosures.MappingSymbols.CallXOperator))
                            result =
                            (ClearPendingResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)exptmp.getHead()), globals));
                        else result =
                                 (exptmp)
                                 .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 6, globals));
                    break;
                // Closure 0 handles the three-element definition form.
                case 0:
                    exptmp = MatchDefinitionForm(args, env, globals);
                    if (!Object.ReferenceEquals(exptmp, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                        result = ExpandDefinition(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)exptmp.getHead()), globals);
                    break;
            }
            // No rule matched. The final else belongs to the SymbolAtom test, so the exception is
            // raised only when exp is neither CallXOperator nor a SymbolAtom; a successful match
            // never enters this block.
            if (Object.ReferenceEquals(exptmp, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                if (Object.ReferenceEquals(exp, Zenletia.PHPCA.LogicClosures.MappingSymbols.CallXOperator))
                    result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
                    result = exp;
            else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            return result;
        }
        
    }
}
