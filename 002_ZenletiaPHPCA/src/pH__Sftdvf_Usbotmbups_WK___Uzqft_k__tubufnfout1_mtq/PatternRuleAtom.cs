/*
 * Implements a closure with four rules, one per closure id, that act on an argument list and on
 * names bound in the captured environment. Each apply first runs a matcher that returns a frame or
 * KStream.theEmptyStream. On success it runs an action in env extended with that frame. Id 0 takes
 * only the empty list, id 1 binds the whole list as a segment, and ids 2 and 3 take exactly one
 * argument.
 */
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq
{
    [Serializable()]
    public class PatternRuleAtom :  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        
        /// <summary>
        /// Matches only a one-element list. (x) binds Symbols.m12786 to x, while () and (x y) give
        /// KStream.theEmptyStream.
        /// </summary>
        public Flowable MatchSingleVariable(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            
            if (( ( (exp != Compound.nil) && (exp.cdr == Compound.nil) ) )) 
            {
                cframe = cframe.addBinding(new Binding(Symbols.m12786, ((Flowable)(exp.car)))) ;
                return cframe;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Reads the value that MatchSingleVariable or BindSegment put under Symbols.m12786.
        /// </summary>
        public Flowable ReturnBoundValue(Environment env, Globals globals)
        {
            return env.lookupVariable(Symbols.m12786) ;
        }
        
        /// <summary>
        /// No check is made on exp, so every list, including the empty one, is accepted and bound
        /// whole.
        /// </summary>
        public Flowable MatchSequence(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            return BindSegment(exp, exp, cframe, env, globals) ;
        }
        
        public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {return cframe = 
cframe.addBinding(new Binding(Symbols.m12786, new SegmentAtom(exp, Compound.nil)));}
        
        /// <summary>
        /// Calls the value of Symbols.z112781 with a two-element list. The first element is a new
        /// closure with id 2, built over env so it sees the current bindings. The second is the
        /// value bound to Symbols.m12786. The exp argument is passed as null.
        /// </summary>
        public Flowable ApplyWithArguments(Environment env, Globals globals)
        {
            return env.lookupVariable(Symbols.z112781).apply(new PatternRuleAtom (2, env, globals).crossCons(env.lookupVariable(Symbols.m12786).crossCons(((Flowable)(Compound.nil)))), null, globals) ;
        }
        
        /// <summary>
        /// Same shape as MatchSingleVariable, but binds the single element to Symbols.z112783.
        /// </summary>
        public Flowable MatchSingleSymbol(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            
            if (( ( (exp != Compound.nil) && (exp.cdr == Compound.nil) ) )) 
            {
                cframe = cframe.addBinding(new Binding(Symbols.z112783, ((Flowable)(exp.car)))) ;
                return cframe;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Calls the value of Symbols.z112779 with a one-element list holding the value of
        /// Symbols.z112783.
        /// </summary>
        public Flowable ApplyToRest(Environment env, Globals globals)
        {
            return env.lookupVariable(Symbols.z112779).apply(env.lookupVariable(Symbols.z112783).crossCons(((Flowable)(Compound.nil))), null, globals) ;
        }
        
        public Flowable ReturnEmptyList(Environment env, Globals globals)
        {
            return Compound.nil;
        }
        
        /// <summary>
        /// This is the callback the flatmap for id 1 uses with label 0. The head of arg is a frame;
        /// it is adjoined to env and stored in the static InternalFunction.addjoinresult before
        /// use. state[0] carries the globals. Any other label returns null.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable result = null;
            if ((label == 0)) 
            {
                InternalFunction.addjoinresult = env.adjoin(((Frame)(arg.getHead())));
                result = this.ApplyWithArguments(InternalFunction.addjoinresult, ((Globals)(state[0])));
            }
            
            return result;
        }
        /// <summary>
        /// Fixed at construction and selects the branch in apply.
        /// </summary>
        int closureid = 0;
        
        public PatternRuleAtom(int cid,  Environment env,  Globals globals) : 
                base(env)
        {
            this.closureid = cid;
        }
        
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable r = null;
            switch (closureid) {
                case 1 : 
                    r = this.MatchSequence(args, env, globals);
                    if ((r != KStream.theEmptyStream)) 
                    {
                        // When exp is not Symbols.m12790, only the first frame of r is used and
                        // one result is returned. When it is, every frame in r is mapped through
                        // call with label 0, and the results are joined into one stream.
                        if ((exp != Symbols.m12790)) 
                        {
                            result = this.ApplyWithArguments(env.adjoin(((Frame)(r.getHead()))), globals) ;
                        }
                        else
                        {
                            result = (r).flatmap(new GenericInternalFunction(((DelayedCallInterface)(this)), 0, new object[] {
                                        globals}));
                        }
                        
                    }
                    
                    break;
                case 2 : 
                    r = this.MatchSingleSymbol(args, env, globals);
                    if ((r != KStream.theEmptyStream)) 
                    {
                        result = this.ApplyToRest(env.adjoin(((Frame)(r.getHead()))), globals) ;
                    }
                    
                    break;
                case 3 : 
                    r = this.MatchSingleVariable(args, env, globals);
                    if ((r != KStream.theEmptyStream)) 
                    {
                        result = this.ReturnBoundValue(env.adjoin(((Frame)(r.getHead()))), globals) ;
                    }
                    
                    break;
                case 0 : 
                    // Only the empty list matches. The empty PairFrame.nil is adjoined, so the
                    // action runs with no new bindings.
                    if ((args == Compound.nil)) 
                    {
                        r = PairFrame.nil;
                        result = this.ReturnEmptyList(env.adjoin(((Frame)(r.getHead()))), globals) ;
                    }
                    else
                    {
                        r = KStream.theEmptyStream;
                    }
                    
                    break;
            }
            // With exp equal to Symbols.m12790 the caller gets the empty stream. A symbol exp is
            // returned as is, and anything else, null included, raises OutOfTheLanguageException.
            if ((r == KStream.theEmptyStream)) 
            {
                if ((exp == Symbols.m12790)) 
                {
                    return KStream.theEmptyStream;
                }
                else if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom))
                {
                    return exp;
                }
                else
                {
                    throw new OutOfTheLanguageException(exp);
                }
                
            }
            else
            {
                return result;
            }
            
        }
        
    }
}
