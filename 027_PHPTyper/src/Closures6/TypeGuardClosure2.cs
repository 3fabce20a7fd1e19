/*
 * Three serializable closure classes, each running one of several bodies chosen by the integer id
 * given at construction and dispatched in an overridden apply. Each body first matches the
 * argument list. Most bodies accept exactly one argument and bind it in a fresh frame, some after
 * an AMHelper.isType check, while the zero-argument bodies accept only an empty list. On a match,
 * the frame is adjoined to the captured environment and the body looks up, sets or applies
 * variables there; symbols such as m2644 and m2650 are written by one class and read by another.
 * On a failed match, apply returns an empty stream, returns exp, or throws, depending on exp.
 */
using System;

using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures6
{
    /// <summary>
    /// Serializable closure with four bodies, selected by closureid 0 to 3, that type-guard one
    /// argument and chain two stream steps, store an argument and apply a function to it, or return
    /// false or a stored value.
    /// </summary>
    [Serializable]
    public class TypeGuardClosure2 : ClosureAtom
    {
        /// <summary>
        /// Continuation entry point: the labels handed to ifinternalfunction in ChainInternalRules
        /// (257 to 260) are dispatched here, and each computes one value from the environment; any
        /// other label yields null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable result = null;
            switch (label)
            {
                // Yields the argument that CheckSingleTypedArg bound to m2614, unchanged.
                case 259:
                    result = env.lookupVariable(KnownSymbols.m2614 ); 

                    break;
                case 260:
                    // Builds the four-element list (z12747 applied to m2614, the m2748 label,
                    // z12749 applied to m2650, the m2750 label) and applies m2746 to it; crossCons
                    // nests right to left, so a.crossCons(b.crossCons(nil)) is the list (a b).
                    result = env.lookupVariable(KnownSymbols.m2746 ).apply(env.lookupVariable(KnownSymbols.z12747 ).apply(env.lookupVariable(KnownSymbols.m2614 ).crossCons(Compound.nil), null, globals).crossCons((((Sexp) TypeLabels.m2748 ).crossCons(env.lookupVariable(KnownSymbols.z12749 ).apply(env.lookupVariable(KnownSymbols.m2650 ).crossCons(Compound.nil), null, globals).crossCons((((Sexp) TypeLabels.m2750 ).crossCons(Compound.nil)))))), null, globals); 

                    break;
                // Constant false, paired with label 258 in the first flatmap step.
                case 257:
                    result = Globals.FALSE ; 

                    break;
                // Applies z12751 to the two-element list (m2650 value, z12651 value).
                case 258:
                    result = env.lookupVariable(KnownSymbols.z12751 ).apply(env.lookupVariable(KnownSymbols.m2650 ).crossCons(env.lookupVariable(KnownSymbols.z12651 ).crossCons(Compound.nil)), null, globals); 

    
            
                    break;
            }
        

            return result;
        }

        /// <summary>
        /// Matches a one-element argument list whose element passes the z12755 type test and binds
        /// it to m2614. For example, (x) with x of that type gives a one-binding frame, while (),
        /// (x y) or an x that fails the test give the empty stream, which apply treats as no match.
        /// </summary>
        public Flowable CheckSingleTypedArg(Compound exp, Environment env, Globals globals) 
        {Frame variables = PairFrame.nil ;
            if (exp != Compound.nil && ((Compound)exp.cdr) == Compound.nil )
            {
                if (AMHelper.isType(KnownSymbols.z12755 , exp.car, env, globals))
                    variables = variables.addBinding(new Binding(KnownSymbols.m2614 , (Flowable) exp.car ));
                else return KStream.theEmptyStream ;
                return variables;
            }

            return KStream.theEmptyStream ;
       }

        /// <summary>
        /// Looks up z12741 and pushes it through two flatmap steps: the first receives labels 258
        /// and 257, and the second, working on the first step's output, receives 260 and 259.
        /// </summary>
        public Flowable ChainInternalRules(Environment env, Globals globals) 
        {return env.lookupVariable(KnownSymbols.z12741 ).flatmap(new ifinternalfunction(258, 257, this, env, globals)).flatmap(new ifinternalfunction(260, 259, this, env, globals)); 
        }

        /// <summary>
        /// Binds the single argument to z12645 with no type test; any other list length is no
        /// match.
        /// </summary>
        public Flowable BindSingleArg(Compound exp, Environment env, Globals globals) 
        {Frame variables = PairFrame.nil ;
            if (exp != Compound.nil && ((Compound)exp.cdr) == Compound.nil )
            {
                variables = variables.addBinding(new Binding(KnownSymbols.z12645 , (Flowable) exp.car ));
                return variables;
            }

            return KStream.theEmptyStream ;
       }

        /// <summary>
        /// Stores the argument under m2644 and forces every solution of that set before z12641 is
        /// applied to (z12645 value), so the stored value is in place ahead of the call;
        /// LookupResult and the other classes read m2644.
        /// </summary>
        public Flowable ForceAndApplyArg(Environment env, Globals globals) 
        {env.setVariable(KnownSymbols.m2644 , env.lookupVariable(KnownSymbols.z12645 )).forceAllSolutions(); 
            {return env.lookupVariable(KnownSymbols.z12641 ).apply(env.lookupVariable(KnownSymbols.z12645 ).crossCons(Compound.nil), null, globals); 
            }
        
        }

        /// <summary>
        /// Succeeds with an empty frame only when exactly one argument is given and it passes the
        /// m2730 test; a failing argument or a wrong count gives the empty stream. Each else binds
        /// to the nearest if, so the first else pairs with the type test and the second with the
        /// count check.
        /// </summary>
        public Flowable RejectNonTypeArg(Compound exp, Environment env, Globals globals) 
        {Frame variables = PairFrame.nil ;
            if (exp != Compound.nil && ((Compound)exp.cdr) == Compound.nil )if (!(AMHelper.isType(KnownSymbols.m2730 , exp.car, env, globals)))
                    return KStream.theEmptyStream ;
            else return variables;
            else return KStream.theEmptyStream ;
            
       }

        /// <summary>
        /// Body for id 1; the matched argument is not used.
        /// </summary>
        public Flowable ReturnFalse(Environment env, Globals globals) 
        {return Globals.FALSE ;
        }

        /// <summary>
        /// Same match as RejectNonTypeArg, used for id 0 ahead of LookupResult.
        /// </summary>
        public Flowable RejectNonTypeArgOnly(Compound exp, Environment env, Globals globals) 
        {Frame variables = PairFrame.nil ;
            if (exp != Compound.nil && ((Compound)exp.cdr) == Compound.nil )if (!(AMHelper.isType(KnownSymbols.m2730 , exp.car, env, globals)))
                    return KStream.theEmptyStream ;
            else return variables;
            else return KStream.theEmptyStream ;
            
       }

        /// <summary>
        /// Returns the value last stored under m2644, for example by ForceAndApplyArg.
        /// </summary>
        public Flowable LookupResult(Environment env, Globals globals) 
        {return env.lookupVariable(KnownSymbols.m2644 );
        }

        /// <summary>
        /// Selects the body that apply runs; set only in the constructor.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// The environment goes to the base class, where apply reads it as env; globals is not
        /// kept.
        /// </summary>
        public TypeGuardClosure2(int cid, Environment env, Globals globals): base(env)
        {
            closureid = cid;
        }
        /// <summary>
        /// Matches args for the chosen body, adjoins the head of the match result as a Frame to the
        /// captured environment, and runs the body there; exp is consulted only when the match
        /// fails.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable exps =null;
            switch (closureid)
            {
                // Id 3: on a typed match, the two-step chain runs where m2614 is bound.
                case 3:
                    exps = CheckSingleTypedArg(args, env, globals);
                    if (exps != KStream.theEmptyStream)
                        result = ChainInternalRules(env.adjoin((Frame)(exps.getHead())),  globals); 
                    
                    break;
                // Id 2: binds z12645, then stores and applies it.
                case 2:
                    exps = BindSingleArg(args, env, globals);
                    if (exps != KStream.theEmptyStream)
                        result = ForceAndApplyArg(env.adjoin((Frame)(exps.getHead())),  globals); 
                    
                    break;
                case 1:
                    exps = RejectNonTypeArg(args, env, globals);
                    if (exps != KStream.theEmptyStream)
                        result = ReturnFalse(env.adjoin((Frame)(exps.getHead())),  globals); 
                    
                    break;
                case 0:
                    exps = RejectNonTypeArgOnly(args, env, globals);
                    if (exps != KStream.theEmptyStream)
                        result = LookupResult(env.adjoin((Frame)(exps.getHead())),  globals); 
    
            
                    break;
            }
        
           
            // No match: the empty stream is returned when exp is the very z12789 object, exp
            // itself is returned when it is any other SymbolAtom, and OutOfTheLanguageException is
            // thrown otherwise, including when exp is null. An id outside 0 to 3 leaves exps null,
            // skips this block and returns null.
            if (exps == KStream.theEmptyStream)
                if (Object.ReferenceEquals(exp,KnownSymbols.z12789 ))
                    result = KStream.theEmptyStream ;
                else if (exp is SymbolAtom )
                    result = exp ;
                else throw new OutOfTheLanguageException(exp);
            return result;
        }
            }

    /// <summary>
    /// Closure whose id-0 body binds one argument and then hands a new id-1 ArgumentClosure sharing
    /// that environment to z12711; ids 2 and 3 take no arguments and both return the m2644 value.
    /// </summary>
    [Serializable]
    public class ArgumentClosure : ClosureAtom
    {
        public Flowable GetResultValue(Environment env, Globals globals) 
        {return env.lookupVariable(KnownSymbols.m2644 );
        }

        public Flowable GetResultValueAlt(Environment env, Globals globals) 
        {return env.lookupVariable(KnownSymbols.m2644 );
        }

        /// <summary>
        /// Binds the single argument to m2614 for ApplyToNewClosure.
        /// </summary>
        public Flowable BindFirstArg(Compound exp, Environment env, Globals globals) 
        {Frame variables = PairFrame.nil ;
            if (exp != Compound.nil && ((Compound)exp.cdr) == Compound.nil )
            {
                variables = variables.addBinding(new Binding(KnownSymbols.m2614 , (Flowable) exp.car ));
                return variables;
            }

            return KStream.theEmptyStream ;
       }

        /// <summary>
        /// The new closure captures this adjoined environment, so lookups made by its body resolve
        /// through the frame binding m2614; z12711 receives the list (new closure, m2614 value).
        /// </summary>
        public Flowable ApplyToNewClosure(Environment env, Globals globals) 
        {return env.lookupVariable(KnownSymbols.z12711 ).apply((new ArgumentClosure(1, env,  globals)).crossCons(env.lookupVariable(KnownSymbols.m2614 ).crossCons(Compound.nil)), null, globals); 
        }

        /// <summary>
        /// Id-1 match: exactly one argument, bound to m2714.
        /// </summary>
        public Flowable BindSecondSymbol(Compound exp, Environment env, Globals globals) 
        {Frame variables = PairFrame.nil ;
            if (exp != Compound.nil && ((Compound)exp.cdr) == Compound.nil )
            {
                variables = variables.addBinding(new Binding(KnownSymbols.m2714 , (Flowable) exp.car ));
                return variables;
            }

            return KStream.theEmptyStream ;
       }

        /// <summary>
        /// Passes z12713 and the m2714 value to MUtils.the_sexecuting and applies what it returns
        /// to the one-element list (m2644 value).
        /// </summary>
        public Flowable ApplySecondSymbol(Environment env, Globals globals) 
        {return MUtils.the_sexecuting(KnownSymbols.z12713 , env.lookupVariable(KnownSymbols.m2714 )).apply(env.lookupVariable(KnownSymbols.m2644 ).crossCons(Compound.nil), null, globals); 
        }

        /// <summary>
        /// Picks among ids 0 to 3; id 1 is the one ApplyToNewClosure creates.
        /// </summary>
        private int closureid = 0;
        public ArgumentClosure(int cid, Environment env, Globals globals): base(env)
        {
            closureid = cid;
        }
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable exps =null;
            switch (closureid)
            {
                case 1:
                    exps = BindSecondSymbol(args, env, globals);
                    if (exps != KStream.theEmptyStream)
                        result = ApplySecondSymbol(env.adjoin((Frame)(exps.getHead())),  globals); 
                    
                    break;
                // Zero-argument body: only an empty list matches, and the empty frame
                // PairFrame.nil is adjoined; any argument is no match.
                case 3:
                    if (args == Compound.nil)
                    {
                        exps = (PairFrame.nil);
                        result = GetResultValue(env.adjoin((Frame)(exps.getHead())),  globals);} 
                    else exps = KStream.theEmptyStream ;

                    break;
                case 2:
                    if (args == Compound.nil)
                    {
                        exps = (PairFrame.nil);
                        result = GetResultValueAlt(env.adjoin((Frame)(exps.getHead())),  globals);} 
                    else exps = KStream.theEmptyStream ;

                    break;
                case 0:
                    exps = BindFirstArg(args, env, globals);
                    if (exps != KStream.theEmptyStream)
                        result = ApplyToNewClosure(env.adjoin((Frame)(exps.getHead())),  globals); 
    
            
                    break;
            }
        
           
            // Same no-match handling as TypeGuardClosure2.apply: empty stream for z12789, exp for
            // other symbols, otherwise an exception.
            if (exps == KStream.theEmptyStream)
                if (Object.ReferenceEquals(exp,KnownSymbols.z12789 ))
                    result = KStream.theEmptyStream ;
                else if (exp is SymbolAtom )
                    result = exp ;
                else throw new OutOfTheLanguageException(exp);
            return result;
        }
            }

    /// <summary>
    /// Closure around a running value: id 1 replaces m2650 using a typed argument, id 0 reads m2650
    /// back, id 3 stores its argument in m2652 and returns m2644, and id 2 reads m2652.
    /// </summary>
    [Serializable]
    public class AssignmentClosure : ClosureAtom
    {
        /// <summary>
        /// Binds the single argument to m2706, which SetAndReturnValue copies into m2652.
        /// </summary>
        public Flowable BindFirstValue(Compound exp, Environment env, Globals globals) 
        {Frame variables = PairFrame.nil ;
            if (exp != Compound.nil && ((Compound)exp.cdr) == Compound.nil )
            {
                variables = variables.addBinding(new Binding(KnownSymbols.m2706 , (Flowable) exp.car ));
                return variables;
            }

            return KStream.theEmptyStream ;
       }

        /// <summary>
        /// Forces the store into m2652 before answering, then returns the m2644 value rather than
        /// the stored one; reading m2652 back is done by id 2.
        /// </summary>
        public Flowable SetAndReturnValue(Environment env, Globals globals) 
        {env.setVariable(KnownSymbols.m2652 , env.lookupVariable(KnownSymbols.m2706 )).forceAllSolutions(); 
            {return env.lookupVariable(KnownSymbols.m2644 ); 
            }
        
        }

        public Flowable GetFirstValue(Environment env, Globals globals) 
        {return env.lookupVariable(KnownSymbols.m2652 );
        }

        /// <summary>
        /// Accepts one argument only if it passes the z12689 test and binds it to z12685; for
        /// example, (v) with v failing the test is no match, so apply falls through to its exp
        /// handling.
        /// </summary>
        public Flowable BindTypedArg(Compound exp, Environment env, Globals globals) 
        {Frame variables = PairFrame.nil ;
            if (exp != Compound.nil && ((Compound)exp.cdr) == Compound.nil )
            {
                if (AMHelper.isType(KnownSymbols.z12689 , exp.car, env, globals))
                    variables = variables.addBinding(new Binding(KnownSymbols.z12685 , (Flowable) exp.car ));
                else return KStream.theEmptyStream ;
                return variables;
            }

            return KStream.theEmptyStream ;
       }

        /// <summary>
        /// Applies z12695 to (current m2650, z12685) and stores the result back into m2650,
        /// returning what setVariable returns; m2650 is the same symbol that labels 258 and 260 of
        /// TypeGuardClosure2 read.
        /// </summary>
        public Flowable ApplyToAccumulator(Environment env, Globals globals) 
        {return env.setVariable(KnownSymbols.m2650 , env.lookupVariable(KnownSymbols.z12695 ).apply(env.lookupVariable(KnownSymbols.m2650 ).crossCons(env.lookupVariable(KnownSymbols.z12685 ).crossCons(Compound.nil)), null, globals)); 
        }

        public Flowable GetAccumulator(Environment env, Globals globals) 
        {return env.lookupVariable(KnownSymbols.m2650 );
        }

        private int closureid = 0;
        public AssignmentClosure(int cid, Environment env, Globals globals): base(env)
        {
            closureid = cid;
        }
        /// <summary>
        /// Same match-then-run shape as the other apply methods; ids 0 and 2 take no arguments.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable exps =null;
            switch (closureid)
            {
                case 3:
                    exps = BindFirstValue(args, env, globals);
                    if (exps != KStream.theEmptyStream)
                        result = SetAndReturnValue(env.adjoin((Frame)(exps.getHead())),  globals); 
                    
                    break;
                case 2:
                    if (args == Compound.nil)
                    {
                        exps = (PairFrame.nil);
                        result = GetFirstValue(env.adjoin((Frame)(exps.getHead())),  globals);} 
                    else exps = KStream.theEmptyStream ;

                    break;
                case 1:
                    exps = BindTypedArg(args, env, globals);
                    if (exps != KStream.theEmptyStream)
                        result = ApplyToAccumulator(env.adjoin((Frame)(exps.getHead())),  globals); 
                    
                    break;
                case 0:
                    if (args == Compound.nil)
                    {
                        exps = (PairFrame.nil);
                        result = GetAccumulator(env.adjoin((Frame)(exps.getHead())),  globals);} 
                    else exps = KStream.theEmptyStream ;
    
            
                    break;
            }
        
           
            // No match: the empty stream for z12789, exp for any other symbol, otherwise
            // OutOfTheLanguageException.
            if (exps == KStream.theEmptyStream)
                if (Object.ReferenceEquals(exp,KnownSymbols.z12789 ))
                    result = KStream.theEmptyStream ;
                else if (exp is SymbolAtom )
                    result = exp ;
                else throw new OutOfTheLanguageException(exp);
            return result;
        }
            }

}
