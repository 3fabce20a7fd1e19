/*
 * Implements a group of pattern-matching rules over s-expressions as one closure type, where a
 * numeric id fixed at construction picks the rule that apply runs. Each rule first matches the
 * argument list into a frame of bindings such as OperandX, Params, ErrCode, OperandS or Message.
 * It then adjoins that frame to the captured environment and evaluates its body by calling
 * functions looked up in that environment and chaining the resulting streams. Conditional chains
 * become numbered branches: a body flatmaps a test result through an ifinternalfunction carrying
 * two labels, and ifmethod evaluates the code for a label. A failed match yields an empty stream,
 * the caller's symbol or an exception, depending on the exp argument.
 */
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.Closures2
{
    /// <summary>
    /// Serializable closure atom. The inherited env field is the environment each rule extends with
    /// its match frame, and closureid is the only field this class declares.
    /// </summary>
    [System.Serializable]
    public class PatternRuleClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Evaluates one numbered branch of a conditional chain built with ifinternalfunction,
        /// using the environment the match produced. In every chain here the first label given to
        /// ifinternalfunction holds the consequent, usually a GetStringRes lookup, and the second
        /// holds the next test, so the labels read as an if / else-if ladder. Labels that appear in
        /// no case leave retval null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable retval = null;
            switch(label)
            {
                // Else branch of ReduceSequence: when OperandX did not pass StringP, it is handed
                // to GetStringRes as the only argument.
                case 51:
                retval = env.lookupVariable(RuleSymbols.GetStringRes).apply(env.lookupVariable(RuleSymbols.OperandX).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                break;
                // Then branch of ReduceSequence: a string OperandX is passed alone to
                // ApplyEwiParamPatch.
                case 52:
                retval = env.lookupVariable(RuleSymbols.ApplyEwiParamPatch).apply(env.lookupVariable(RuleSymbols.OperandX).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                break;
                // Second test of the ExpandElementRule ladder, reached when OperandX did not equal
                // ClassLabel; compares it with ConstructorLabel and continues at 48 on a match or
                // 47 otherwise.
                case 49:
                retval = env.lookupVariable(RuleSymbols.StringEqualP).apply(env.lookupVariable(RuleSymbols.OperandX).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)LispConstants.ConstructorLabel).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(48, 47, this, env, globals));
                break;
                case 50:
                // Consequent of the ClassLabel test in ExpandElementRule.
                retval = env.lookupVariable(RuleSymbols.GetStringRes).apply(env.lookupVariable(RuleSymbols.IdsClassUpperContextToken).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                break;
                // Third test; the ladder always compares OperandX against one constant and builds
                // a one-element argument list for GetStringRes on a match.
                case 47:
                retval = env.lookupVariable(RuleSymbols.StringEqualP).apply(env.lookupVariable(RuleSymbols.OperandX).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)LispConstants.MethodLabel).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(46, 45, this, env, globals));
                break;
                case 48:
                retval = env.lookupVariable(RuleSymbols.GetStringRes).apply(env.lookupVariable(RuleSymbols.IdsConstructorUpperContextToken).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                break;
                // FieldLabel test; its consequent at 44 looks up IdsConstantUpperContextToken, so
                // field and constant share the same resource token.
                case 45:
                retval = env.lookupVariable(RuleSymbols.StringEqualP).apply(env.lookupVariable(RuleSymbols.OperandX).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)LispConstants.FieldLabel).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(44, 43, this, env, globals));
                break;
                case 46:
                retval = env.lookupVariable(RuleSymbols.GetStringRes).apply(env.lookupVariable(RuleSymbols.IdsMethodUpperContextToken).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                break;
                case 43:
                retval = env.lookupVariable(RuleSymbols.StringEqualP).apply(env.lookupVariable(RuleSymbols.OperandX).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)LispConstants.PropertyLabel).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(42, 41, this, env, globals));
                break;
                case 44:
                retval = env.lookupVariable(RuleSymbols.GetStringRes).apply(env.lookupVariable(RuleSymbols.IdsConstantUpperContextToken).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                break;
                case 41:
                retval = env.lookupVariable(RuleSymbols.StringEqualP).apply(env.lookupVariable(RuleSymbols.OperandX).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)LispConstants.ParameterLabel).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(40, 39, this, env, globals));
                break;
                case 42:
                retval = env.lookupVariable(RuleSymbols.GetStringRes).apply(env.lookupVariable(RuleSymbols.IdsPropertyUpperContextToken).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                break;
                // From here the ladder tests the Tag constants, whose consequents use the Lower
                // context tokens instead of the Upper ones matched by the Label constants above.
                case 39:
                retval = env.lookupVariable(RuleSymbols.StringEqualP).apply(env.lookupVariable(RuleSymbols.OperandX).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)LispConstants.ConstructorTag).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(38, 37, this, env, globals));
                break;
                case 40:
                retval = env.lookupVariable(RuleSymbols.GetStringRes).apply(env.lookupVariable(RuleSymbols.IdsParameterUpperContextToken).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                break;
                case 37:
                retval = env.lookupVariable(RuleSymbols.StringEqualP).apply(env.lookupVariable(RuleSymbols.OperandX).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)LispConstants.MethodTag).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(36, 35, this, env, globals));
                break;
                case 38:
                retval = env.lookupVariable(RuleSymbols.GetStringRes).apply(env.lookupVariable(RuleSymbols.IdsConstructorLowerContextToken).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                break;
                // FieldTag test; as with FieldLabel, its consequent at 34 uses the constant token,
                // here IdsConstantLowerContextToken.
                case 35:
                retval = env.lookupVariable(RuleSymbols.StringEqualP).apply(env.lookupVariable(RuleSymbols.OperandX).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)LispConstants.FieldTag).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(34, 33, this, env, globals));
                break;
                case 36:
                retval = env.lookupVariable(RuleSymbols.GetStringRes).apply(env.lookupVariable(RuleSymbols.IdsMethodLowerContextToken).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                break;
                case 33:
                retval = env.lookupVariable(RuleSymbols.StringEqualP).apply(env.lookupVariable(RuleSymbols.OperandX).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)LispConstants.PropertyTag).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(32, 31, this, env, globals));
                break;
                case 34:
                retval = env.lookupVariable(RuleSymbols.GetStringRes).apply(env.lookupVariable(RuleSymbols.IdsConstantLowerContextToken).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                break;
                // VariableLabel test; unlike the earlier pairs, its consequent at 30 uses
                // IdsVariableToken, which has no Upper or Lower form.
                case 31:
                retval = env.lookupVariable(RuleSymbols.StringEqualP).apply(env.lookupVariable(RuleSymbols.OperandX).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)LispConstants.VariableLabel).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(30, 29, this, env, globals));
                break;
                case 32:
                retval = env.lookupVariable(RuleSymbols.GetStringRes).apply(env.lookupVariable(RuleSymbols.IdsPropertyLowerContextToken).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                break;
                // Last constant test: TypeLabel, mapped to IdsTypesToken at 28; a miss falls
                // through to 27.
                case 29:
                retval = env.lookupVariable(RuleSymbols.StringEqualP).apply(env.lookupVariable(RuleSymbols.OperandX).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)LispConstants.TypeLabel).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(28, 27, this, env, globals));
                break;
                case 30:
                retval = env.lookupVariable(RuleSymbols.GetStringRes).apply(env.lookupVariable(RuleSymbols.IdsVariableToken).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                break;
                // Final else of the ladder, written as a test on the constant TRUE so the chain
                // keeps the same two-label form; it leads to ResolveHead at 26.
                case 27:
                retval = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE.flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(26, 25, this, env, globals));
                break;
                case 28:
                retval = env.lookupVariable(RuleSymbols.GetStringRes).apply(env.lookupVariable(RuleSymbols.IdsTypesToken).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                break;
                // Alternative of the TRUE test at 27.
                case 25:
                retval = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
                // Default of the ExpandElementRule ladder: OperandX matched none of the label or
                // tag constants, so its string form is inspected for a package prefix.
                case 26:
                retval = ResolveHead(env, globals);
                break;
            }
            // Either the value of the branch that ran, or null when the label is not one of the
            // cases above.
            return retval;
        }
        
        /// <summary>
        /// Pattern for rule 3: the argument list must hold exactly one element, which is bound to
        /// Params. A list of zero or two or more elements returns KStream.theEmptyStream, which
        /// apply compares by reference to detect failure.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Matching starts from the empty frame, so the result holds only the bindings added
            // below.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Params, exp.car));
                return cframe;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Body of rule 3: applies MapSegment to a new rule-4 closure built on this same
        /// environment and to the value of Params, so each element reaches ReduceSequence through
        /// closure 4's apply.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandWithTemplate(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(RuleSymbols.MapSegment).apply(new PatternRuleClosure(4, env, globals).crossCons(env.lookupVariable(RuleSymbols.Params).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
        
        /// <summary>
        /// Pattern for rule 4: exactly one argument, bound to OperandX; any other length gives the
        /// empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleTerm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.OperandX, exp.car));
                return cframe;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Body of rule 4: tests OperandX with StringP and flatmaps the result into ifmethod, where
        /// label 52 handles a string and 51 any other value.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceSequence(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(RuleSymbols.StringP).apply(env.lookupVariable(RuleSymbols.OperandX).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(52, 51, this, env, globals));
        
        /// <summary>
        /// Pattern for rule 2, same shape as rule 4: a single argument bound to OperandX.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.OperandX, exp.car));
                return cframe;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Body of rule 2: starts the ladder by comparing OperandX with ClassLabel through
        /// StringEqualP; a match goes to label 50 for the class token, a miss to 49, and the ladder
        /// ends at ResolveHead.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandElementRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(RuleSymbols.StringEqualP).apply(env.lookupVariable(RuleSymbols.OperandX).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)LispConstants.ClassLabel).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(50, 49, this, env, globals));
        
        /// <summary>
        /// Tries to strip one of two fixed character prefixes from the string at the head of
        /// OperandX. The remaining characters are passed to StringSymbol. When neither prefix
        /// matches, OperandX is returned unchanged.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveHead(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Only the first element of OperandX's value is inspected.
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp = env.lookupVariable(RuleSymbols.OperandX).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable transresult = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // The 24-character prefix checked by MatchStringPrefix must be tried first: its first
            // 13 checks equal the whole of MatchStringHead, so testing the shorter one first would
            // also accept every longer match and leave the second segment in the result. For
            // example, a 30-character string starting with the full prefix binds its last 6
            // characters.
            if((transresult = MatchStringPrefix(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                // The match frame binds OperandS to the leftover characters; crossAppend splices
                // that segment so each character becomes a separate argument to StringSymbol.
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)transresult.getHead());
                return env.lookupVariable(RuleSymbols.StringSymbol).apply(env.lookupVariable(RuleSymbols.OperandS).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
            }
            else if((transresult = MatchStringHead(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)transresult.getHead());
                return env.lookupVariable(RuleSymbols.StringSymbol).apply(env.lookupVariable(RuleSymbols.OperandS).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
            }
            else
            {
                // No prefix matched or the head was not a StringAtom: an empty frame is adjoined
                // so the environment shape matches the other branches, and the original OperandX
                // value is the result.
                transresult = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)transresult.getHead());
                return env.lookupVariable(RuleSymbols.OperandX);
            }
        }
        
        /// <summary>
        /// Accepts only a StringAtom; its characters become a list for the character-by-character
        /// prefix match, and any other atom or compound gives the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom) return MatchPrefixKeywords((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(), cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Consumes a fixed 13-character prefix, LetterD through LetterE followed by DotCharacter,
        /// one cons cell per check. The first mismatch, or running out of characters, returns the
        /// empty stream. Letter comparison uses equalp, so its notion of equality decides case
        /// handling.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPrefixKeywords(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterD)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterU)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterM)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterM)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterY)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterP)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterA)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterC)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterK)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterA)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterG)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterE)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.DotCharacter)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            // All prefix characters matched; exp now points at the first character after
            // DotCharacter, possibly nil.
            return BindSegmentRest(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds OperandS to a SegmentAtom over the remaining characters, so a later crossAppend
        /// can splice them into an argument list. The binding always succeeds, even for an empty
        /// remainder.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.OperandS, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Same type guard as MatchStringHead, but hands the characters to the longer 24-character
        /// prefix check.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringPrefix(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom) return MatchShortPrefixKeywords((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(), cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Checks the same 13 characters as MatchPrefixKeywords, then 11 more ending in a second
        /// DotCharacter, for 24 in all. Each check either advances one cell or returns the empty
        /// stream, so partial matches never bind anything.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchShortPrefixKeywords(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterD)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterU)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterM)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterM)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterY)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterP)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterA)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterC)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterK)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterA)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterG)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterE)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            // End of the first segment; the checks below cover the second dotted segment.
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.DotCharacter)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterD)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterU)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterM)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterM)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterY)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterC)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterL)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterA)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterS)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.LetterS)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(LispConstants.DotCharacter)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            // exp is the tail after the second DotCharacter.
            return BindSegmentTail(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Identical binding to BindSegmentRest: OperandS becomes a segment of the tail, which may
        /// be nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.OperandS, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Pattern for rule 1: exactly one argument, bound to OperandX.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleSymbol(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.OperandX, exp.car));
                return cframe;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Body of rule 1: turns the symbol OperandX into a string, puts LogPrefix in front,
        /// downcases the result, converts it back to a symbol and evaluates that symbol with Eval
        /// in env.optimize(). For a prefix p and a symbol Warn, the symbol evaluated is the
        /// downcased text of p followed by warn.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildOptimizedList(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(RuleSymbols.Eval).apply(env.lookupVariable(RuleSymbols.StringToSymbol).apply(env.lookupVariable(RuleSymbols.StringDowncase).apply(env.lookupVariable(RuleSymbols.StringAppend).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)LispConstants.LogPrefix).crossCons(env.lookupVariable(RuleSymbols.SymbolToString).apply(env.lookupVariable(RuleSymbols.OperandX).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.optimize()).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
        
        /// <summary>
        /// Pattern for rule 0: at least one argument. The first is bound to ErrCode and the rest,
        /// possibly empty, to Params; an empty list gives the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadedRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.ErrCode, exp.car));
                exp = exp.cdr;
            }
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            // exp now holds only the arguments after ErrCode, so a one-element call leaves Params
            // as an empty segment.
            return BindRestAfterHead(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Wraps the remaining arguments in a SegmentAtom, so ApplyRuleBody can splice them after
        /// ErrCode with crossAppend rather than passing them as one nested list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRestAfterHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Params, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Entry point for rule 0's body, used both from apply and from call label 0.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandRuleBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => ApplyRuleBody(env, globals);
        
        /// <summary>
        /// Calls PrintWarning with ErrCode followed by the spliced Params, then inspects the first
        /// value it returns. When that value is a CommentMarker form with one argument,
        /// CommentMarkerAlt is applied to that argument; in every other case the result is FALSE.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyRuleBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // With ErrCode e and Params holding a and b, the call is PrintWarning(e, a, b);
            // getHead keeps only the first result of the returned stream.
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = env.lookupVariable(RuleSymbols.PrintWarning).apply(env.lookupVariable(RuleSymbols.ErrCode).crossCons(env.lookupVariable(RuleSymbols.Params).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable transresult = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // BindExpression always returns a frame, so the two branches after this test both
            // yield FALSE.
            if((transresult = MatchFunctorHead(expr, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)transresult.getHead());
                // Message is bound by BindArgumentTail to the only argument of the CommentMarker
                // form.
                return env.lookupVariable(RuleSymbols.CommentMarkerAlt).apply(env.lookupVariable(RuleSymbols.Message).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
            } else if((transresult = BindExpression(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE; else return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
        }
        
        /// <summary>
        /// Adds a binding of OperandX to expr on the given frame; it never fails.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.OperandX, expr));
            return cframe;
        }
        
        /// <summary>
        /// Uses WfeHelper.wfeFunctorCheckExpression to test whether exp is a form headed by
        /// CommentMarker. A non-null result is cast to a list, and its cdr, the argument list, goes
        /// to BindArgumentTail; null gives the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if(Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.CommentMarker) is var transresult && transresult != null) return BindArgumentTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)transresult).cdr, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Requires exactly one argument after the functor and binds it to Message; zero or several
        /// arguments fail the CommentMarker match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindArgumentTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Message, exp.car));
                return cframe;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Continuation entry used by GenericInternalFunction for rule 0 under CallXOperator. label
        /// 0 receives each frame produced by MatchHeadedRest as arg and the Globals passed in
        /// state[0].
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, System.Object[]state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable retval = null;
            switch(label)
            {
                case 0:
                // The extended environment is stored in the static InternalFunction.addjoinresult
                // before use, so every call overwrites that shared field.
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                retval = ExpandRuleBody(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
            }
            return retval;
        }
        
        /// <summary>
        /// Selects the rule apply runs; apply handles ids 0 to 4.
        /// </summary>
        int closureid = 0;
        /// <summary>
        /// Only the environment goes to the base closure; globals is not kept and is supplied again
        /// to every apply.
        /// </summary>
        public PatternRuleClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
            => closureid = cid;
        
        /// <summary>
        /// Matches args with the pattern for closureid and, on success, evaluates that rule's body
        /// in the environment extended by the match frame. exp decides both how rule 0 is evaluated
        /// and what a failed match returns.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable retval = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable transresult = null;
            // Every case assigns transresult before testing it, so the failure check after the
            // switch sees theEmptyStream exactly when the pattern did not match.
            switch(closureid)
            {
                // Rule 4: single value, string handling via ReduceSequence; ExpandWithTemplate
                // creates this closure for the MapSegment call.
                case 4:
                if((transresult = MatchSingleTerm(args, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) retval = ReduceSequence(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)transresult.getHead()), globals);
                break;
                // Rule 3: single list bound to Params and passed to MapSegment with a rule-4
                // closure.
                case 3:
                if((transresult = MatchSingleArgument(args, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) retval = ExpandWithTemplate(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)transresult.getHead()), globals);
                break;
                // Rule 2: single value classified by the label and tag ladder.
                case 2:
                if((transresult = MatchSingleElement(args, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) retval = ExpandElementRule(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)transresult.getHead()), globals);
                break;
                // Rule 1: single symbol turned into a prefixed, downcased symbol and evaluated.
                case 1:
                if((transresult = MatchSingleSymbol(args, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) retval = BuildOptimizedList(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)transresult.getHead()), globals);
                break;
                // Rule 0: ErrCode plus rest. Under CallXOperator the frame stream is flatmapped
                // through call label 0 instead of expanding at once, so each frame goes through
                // ExpandRuleBody inside the stream.
                case 0:
                if((transresult = MatchHeadedRest(args, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) 
                if(exp != RuleSymbols.CallXOperator) retval = ExpandRuleBody(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)transresult.getHead()), globals); else 
                retval = transresult.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] { globals }));
                break;
            }
            // Failed match: under CallXOperator the rule simply yields no results. A SymbolAtom
            // exp is returned as the value, and any other exp raises OutOfTheLanguageException
            // carrying it.
            if(transresult == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if(exp == RuleSymbols.CallXOperator) retval = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) retval = exp; else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            return retval;
        }
    }
}
