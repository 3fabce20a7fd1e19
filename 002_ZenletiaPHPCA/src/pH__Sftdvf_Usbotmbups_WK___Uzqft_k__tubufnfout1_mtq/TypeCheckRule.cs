/*
 * Implements a closure with three rules chosen by closure id, as installed by
 * ListTypeConstructor.execbody. Each apply runs a matcher on the argument list, getting a frame or
 * KStream.theEmptyStream, and on success runs an action in env extended with that frame. Id 0
 * accepts only the empty list and returns Compound.nil. Id 1 accepts one argument and rebuilds a
 * list from Symbols.m12754 and Symbols.z112753, and id 2 accepts one argument that passes a type
 * check.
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
    public class TypeCheckRule :  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        
        /// <summary>
        /// Succeeds only for a one-element list whose element AMHelper.isType accepts against
        /// Symbols.m12550, and binds that element to Symbols.m12548. For (x) with x failing the
        /// check, or for () or (x y), the result is KStream.theEmptyStream.
        /// </summary>
        public Flowable MatchTypedElement(Compound exp, Environment env, Globals globals)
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
        /// Calls the value of Symbols.z112545 with an empty argument list and returns its result.
        /// The Symbols.m12548 binding is reachable only through the extended env.
        /// </summary>
        public Flowable ApplyEmptyResult(Environment env, Globals globals)
        {
            return env.lookupVariable(Symbols.z112545).apply(Compound.nil, null, globals) ;
        }
        
        /// <summary>
        /// Checks only that exactly one argument is given. The frame it returns holds no bindings,
        /// since the action reads names bound elsewhere.
        /// </summary>
        public Flowable MatchLastElement(Compound exp, Environment env, Globals globals)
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
        /// Conses the value of Symbols.m12754 onto the value of Symbols.z112753 appended to
        /// Compound.nil, then calls the value of Symbols.z112759 with that list. These are the
        /// names ListTypeConstructor.match binds; for (a b c) they hold a and the segment over (b
        /// c).
        /// </summary>
        public Flowable ApplyConsAppend(Environment env, Globals globals)
        {
            return env.lookupVariable(Symbols.z112759).apply(env.lookupVariable(Symbols.m12754).crossCons(env.lookupVariable(Symbols.z112753).crossAppend(((Flowable)(Compound.nil)))), null, globals) ;
        }
        
        public Flowable ReturnNil(Environment env, Globals globals)
        {
            return Compound.nil;
        }
        /// <summary>
        /// Selects the rule in apply and is set once by the constructor.
        /// </summary>
        int closureid = 0;
        
        public TypeCheckRule(int cid,  Environment env,  Globals globals) : 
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
                    r = this.MatchLastElement(args, env, globals);
                    if ((r != KStream.theEmptyStream)) 
                    {
                        result = this.ApplyConsAppend(env.adjoin(((Frame)(r.getHead()))), globals) ;
                    }
                    
                    break;
                case 2 : 
                    r = this.MatchTypedElement(args, env, globals);
                    if ((r != KStream.theEmptyStream)) 
                    {
                        result = this.ApplyEmptyResult(env.adjoin(((Frame)(r.getHead()))), globals) ;
                    }
                    
                    break;
                case 0 : 
                    if ((args == Compound.nil)) 
                    {
                        r = PairFrame.nil;
                        result = this.ReturnNil(env.adjoin(((Frame)(r.getHead()))), globals) ;
                    }
                    else
                    {
                        r = KStream.theEmptyStream;
                    }
                    
                    break;
            }
            // On no match, exp equal to Symbols.m12790 yields the empty stream. A symbol exp is
            // returned unchanged, and any other value, null included, raises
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
