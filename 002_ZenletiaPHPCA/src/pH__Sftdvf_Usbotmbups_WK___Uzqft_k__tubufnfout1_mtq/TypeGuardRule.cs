/*
 * Implements a closure with three rules chosen by closure id, as installed by
 * SingleTypeConstructor.execbody. apply runs a matcher on the argument list. When it yields a
 * frame rather than KStream.theEmptyStream, apply runs an action in env extended with that frame.
 * Id 0 takes only the empty list and returns Compound.nil. Id 1 takes one argument and passes on
 * the value of Symbols.m12732, and id 2 takes one argument that passes a type check.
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
    public class TypeGuardRule :  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        
        /// <summary>
        /// Succeeds only for a one-element list whose element AMHelper.isType accepts against
        /// Symbols.m12550, and binds that element to Symbols.m12548. For (), (x y), or an (x) whose
        /// x fails the check, the result is KStream.theEmptyStream.
        /// </summary>
        public Flowable MatchTypedSingle(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            
            if (( ( (exp != Compound.nil) && (exp.cdr == Compound.nil) ) )) 
            {
                if ((Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.m12550, exp.car, env, globals))) 
                {
                    cframe = cframe.addBinding(new Binding(Symbols.m12548, ((Flowable)(exp.car)))) ;
                }
                else
                {
                    return KStream.theEmptyStream;
                }
                
                return cframe;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Calls the value of Symbols.z112545 with an empty argument list. The binding for
        /// Symbols.m12548 is reachable only through the extended env it runs in.
        /// </summary>
        public Flowable ApplyTypedArgs(Environment env, Globals globals)
        {
            return env.lookupVariable(Symbols.z112545).apply(Compound.nil, null, globals) ;
        }
        
        /// <summary>
        /// Requires exactly one argument but binds nothing. The action reads Symbols.m12732 from
        /// env instead.
        /// </summary>
        public Flowable MatchSingleEmpty(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            
            if (( ( (exp != Compound.nil) && (exp.cdr == Compound.nil) ) )) 
            {
                return cframe;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Calls the value of Symbols.z112737 with a one-element list holding the value of
        /// Symbols.m12732, which SingleTypeConstructor.match binds. After a match on (x), that list
        /// is (x).
        /// </summary>
        public Flowable ApplyHeadCons(Environment env, Globals globals)
        {
            return env.lookupVariable(Symbols.z112737).apply(env.lookupVariable(Symbols.m12732).crossCons(((Flowable)(Compound.nil))), null, globals) ;
        }
        
        public Flowable ReturnNilValue(Environment env, Globals globals)
        {
            return Compound.nil;
        }
        /// <summary>
        /// Selects the rule in apply and is set once by the constructor.
        /// </summary>
        int closureid = 0;
        
        public TypeGuardRule(int cid,  Environment env,  Globals globals) : 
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
                    // This rule accepts (x) whatever x is. Only the id 2 rule applies the type
                    // check.
                    r = this.MatchSingleEmpty(args, env, globals);
                    if ((r != KStream.theEmptyStream)) 
                    {
                        result = this.ApplyHeadCons(env.adjoin(((Frame)(r.getHead()))), globals) ;
                    }
                    
                    break;
                case 2 : 
                    r = this.MatchTypedSingle(args, env, globals);
                    if ((r != KStream.theEmptyStream)) 
                    {
                        result = this.ApplyTypedArgs(env.adjoin(((Frame)(r.getHead()))), globals) ;
                    }
                    
                    break;
                // args must be exactly Compound.nil. Adjoining the empty PairFrame.nil adds no
                // bindings.
                case 0 : 
                    if ((args == Compound.nil)) 
                    {
                        r = PairFrame.nil;
                        result = this.ReturnNilValue(env.adjoin(((Frame)(r.getHead()))), globals) ;
                    }
                    else
                    {
                        r = KStream.theEmptyStream;
                    }
                    
                    break;
            }
            // On no match, exp equal to Symbols.m12790 gives the empty stream. A symbol exp is
            // returned as is, and any other value, null included, raises
            // OutOfTheLanguageException.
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
