/*
 * Implements four rule bodies of one closure type, with apply choosing a body by the closure id
 * given at construction. Each body first matches the argument list into a new frame or the empty
 * stream. It then adjoins that frame to the closure's environment and runs a body method that
 * looks up and applies KeywordSymbols entries. Body 0 stores the solutions of its one argument in
 * z19411 and body 1 returns z19411, so body 1 sees that value only after body 0 has run. When
 * matching fails, apply falls back to its exp according to the atom's kind.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__puifs_tubufnfout_mtq{
    using Zenletia.Kablok.Runtime.evaluator;
     using Zenletia.Kablok.Runtime.evaluator.environments;
     using Zenletia.Kablok.Runtime.evaluator.streams;
     using Zenletia.Kablok.Runtime.matcher;
     using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
     using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
     using Zenletia.Kablok.Runtime.exceptions;


    [System.Serializable]
    public class RuleClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom{
        
        
        /// <summary>
        /// Matches an argument list of exactly one element whose element passes AMHelper.isType
        /// against m9454, returning a frame that binds m9452 to that element. Any other list gives
        /// theEmptyStream, which apply treats as no match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
            Zenletia.Kablok.Runtime.evaluator.environments.Frame result = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // For args (a) the cdr is nil, so the type test runs; for nil or (a b) the check fails
            // and the method falls through to the empty stream.
            if( exp !=  Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil  &&  exp.cdr ==  Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil )
            {
                if( Zenletia.Kablok.Runtime.matcher.AMHelper.isType( Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__puifs_tubufnfout_mtq.KeywordSymbols.m9454, exp.car, env, globals) ) 
                    result = result.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding( Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__puifs_tubufnfout_mtq.KeywordSymbols.m9452 , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car ) );
                else
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    
                return result;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunQuery(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
            // Looks up z19449 through the adjoined environment, where m9452 is now bound, and
            // applies it to no arguments with a null exp.
            return env.lookupVariable( Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__puifs_tubufnfout_mtq.KeywordSymbols.z19449 ).apply( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
        }
        
        /// <summary>
        /// Accepts the same one-element list shape as the other matchers but binds nothing, so a
        /// match returns PairFrame.nil itself; a nil or longer list gives theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EmptyFrameForNoArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
            Zenletia.Kablok.Runtime.evaluator.environments.Frame result = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if( exp !=  Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil  &&  exp.cdr ==  Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil )
                return result;
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Builds an argument list and applies m9632 to it. Operands are evaluated left to right,
        /// so m9460 is first applied to the list of z19409, then to the list of m9610; m9444 is
        /// then called with no arguments and m9460 is applied to the list of its result. The first
        /// result is crossConsed onto the second result crossAppended with a one-element list of
        /// the third.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandCombinations(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
            return env.lookupVariable( Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__puifs_tubufnfout_mtq.KeywordSymbols.m9632 ).apply( env.lookupVariable( Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__puifs_tubufnfout_mtq.KeywordSymbols.m9460 ).apply( env.lookupVariable( Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__puifs_tubufnfout_mtq.KeywordSymbols.z19409 ).crossCons( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ), null, globals).crossCons( env.lookupVariable( Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__puifs_tubufnfout_mtq.KeywordSymbols.m9460 ).apply( env.lookupVariable( Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__puifs_tubufnfout_mtq.KeywordSymbols.m9610 ).crossCons( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ), null, globals).crossAppend( env.lookupVariable( Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__puifs_tubufnfout_mtq.KeywordSymbols.m9460 ).apply( env.lookupVariable( Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__puifs_tubufnfout_mtq.KeywordSymbols.m9444 ).apply( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ), null, globals).crossCons( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ) ) ), null, globals);
        }
        
        /// <summary>
        /// Reads z19411 as it stands, which is the value body 0 last stored there, or its earlier
        /// value if body 0 has not run.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable GetResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
            return env.lookupVariable( Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__puifs_tubufnfout_mtq.KeywordSymbols.z19411 );
        }
        
        /// <summary>
        /// Binds z19441 to the sole argument of a one-element list, with no type check; other list
        /// shapes give theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
            Zenletia.Kablok.Runtime.evaluator.environments.Frame result = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if( exp !=  Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil  &&  exp.cdr ==  Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil )
            {
                result = result.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding( Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__puifs_tubufnfout_mtq.KeywordSymbols.z19441 , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car ) );
                return result;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StoreSolutions(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
            // The new frame binds only z19441, so z19411 resolves outside it. forceAllSolutions is
            // called on what setVariable returns before the lookup below reads z19411 back.
            env.setVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__puifs_tubufnfout_mtq.KeywordSymbols.z19411, env.lookupVariable( Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__puifs_tubufnfout_mtq.KeywordSymbols.z19441 )).forceAllSolutions();;
            return env.lookupVariable( Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__puifs_tubufnfout_mtq.KeywordSymbols.z19411 );
        }
                
        /// <summary>
        /// Selects which of the four bodies apply runs and is set only by the constructor. Any
        /// value other than 0 to 3 leaves result and apply_all_matches null, so apply returns null
        /// without reaching the fallback.
        /// </summary>
        private int closureid= 0;
        public RuleClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env){closureid = cid;}
        
        /// <summary>
        /// Matches args, adjoins the head of the matched stream to env as a frame and runs the
        /// chosen body; exp is used only when matching fails.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals){
 Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null, apply_all_matches = null; 
 switch(closureid) {
                case 3:{
                      apply_all_matches = this.MatchSingleArgument(args, env, globals); if(apply_all_matches != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = RunQuery(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) apply_all_matches.getHead()), globals);
                    break;
                }
                case 2:{
                      apply_all_matches = this.EmptyFrameForNoArguments(args, env, globals); if(apply_all_matches != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = ExpandCombinations(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) apply_all_matches.getHead()), globals);
                    break;
                }
                case 1:{
                    // Body 1 takes no arguments: only args equal to Compound.nil matches, and the
                    // empty PairFrame.nil frame is adjoined before z19411 is read.
                    if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                        apply_all_matches = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        result = GetResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) apply_all_matches.getHead()), globals);
                    } else apply_all_matches= Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;;
                    break;
                }
                case 0:{
                      apply_all_matches = this.BindSingleArgument(args, env, globals); if(apply_all_matches != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = StoreSolutions(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) apply_all_matches.getHead()), globals);
                    break;
                }
 }
            // Reached only when matching failed, since a body that ran had a frame that is not the
            // empty stream. If exp is theTrue the result is theEmptyStream, any other SymbolAtom
            // is returned as the result, and any other exp raises OutOfTheLanguageException.
            if( apply_all_matches == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream ) {
                if( exp ==  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom.theTrue )
                    result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else
                    if(exp is SymbolAtom){
                        result= exp;}
                    else
                        throw new OutOfTheLanguageException(exp);
            }
            return result;
            
        }
   }

}
