/*
 * Implements five script-level operations on symbol records as one closure class, with an id
 * choosing which one runs: add a variable, set a symbol's init value, get it, and two handlers
 * used when the lookup throws NotFound. Adding a variable records it under a method, function or
 * global key, depending on ProcessingClass and ProcessingFunction. apply matches the argument list
 * into binding frames, then runs the chosen body in env adjoined with the first frame, or flatmaps
 * every frame through call when exp is CallXOperator. call resumes deferred work by label, and
 * ifmethod runs the branches of conditionals by label. The Try, Handle and Interleave methods keep
 * a NotFound catch around each element of a lazy result stream.
 */
namespace Zenletia.PHPCA.Closures7
{
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;
    
    [System.Serializable]
    public class SymbolInitValueClosure : ClosureAtom
    {
         /// <summary>
         /// Chooses the pattern and body apply uses: 0 add variable, 1 set init value, 2 set-side
         /// NotFound handler, 3 get init value, 4 get-side NotFound handler.
         /// HandleSetInitValueError and HandleGetInitValueError create ids 2 and 4.
         /// </summary>
         private int closureid = 0;
        
        /// <summary>
        /// Only env goes to the base class and is used as the outer environment for every body;
        /// globals is not kept, so each apply and call gets its own.
        /// </summary>
        public SymbolInitValueClosure(int cid, Environment env, Globals globals) : 
                base(env)
        {
            this.closureid = cid;
        }
        
        /// <summary>
        /// Returns the body's result for a matched argument list, the empty stream for a failed
        /// CallX match, exp itself when exp is a SymbolAtom, and throws otherwise. An id outside 0
        /// to 4 leaves eformals null, so apply returns null.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable eformals = null;
            switch (this.closureid)
            {
                case 0:
                    
					// Needs at least two arguments: (x int public static) binds VarName=x,
					// Type=int and Modifiers to the segment (public static). A single argument or
					// none gives the empty stream.
					eformals = this.MatchAddVariableArgs(args, env, globals);
                    if (eformals != KStream.theEmptyStream)
                    {
                        // Outside a CallXOperator call, only the head frame is used. The CallX
                        // path maps each frame through call label 0, so every match gets its own
                        // run.
                        if (exp != PredefinedSymbols.CallXOperator)
                        {
                            result = this.AddVariable(env.adjoin(((Frame)(eformals.getHead()))), globals);
                        }
                        else
                        {
                            result = eformals.flatmap(new GenericInternalFunction(this, 0, new object[] { globals }));
                        }
                    }
                    break;
                case 1:
                    
					// The match is a stream of frames, so the CallX path below goes through call
					// label 3 for each one.
					eformals = this.MatchSetInitValueArgs(args, env, globals);
                    if (eformals != KStream.theEmptyStream)
                    {
                        if (exp != PredefinedSymbols.CallXOperator)
                        {
                            result = this.SetInitValue(env.adjoin(((Frame)(eformals.getHead()))), globals);
                        }
                        else
                        {
                            result = eformals.flatmap(new GenericInternalFunction(this, 3, new object[] { globals }));
                        }
                    }
                    break;
                case 2:
                    
					// Matches exactly one argument, the caught exception value, and binds it to E.
					// There is no CallX branch, so only the first frame is used.
					eformals = this.MatchSetErrorArgs(args, env, globals);
                    if (eformals != KStream.theEmptyStream)
                    {
                        result = this.SetInitValueNotFound(env.adjoin(((Frame)(eformals.getHead()))), globals);
                    }
                    break;
                case 3:
                    
					// Cannot fail: VarName is bound to the whole argument list as a segment, even
					// when the list is empty.
					eformals = this.MatchGetInitValueArgs(args, env, globals);
                    if (eformals != KStream.theEmptyStream)
                    {
                        if (exp != PredefinedSymbols.CallXOperator)
                        {
                            result = this.GetInitValue(env.adjoin(((Frame)(eformals.getHead()))), globals);
                        }
                        else
                        {
                            result = eformals.flatmap(new GenericInternalFunction(this, 5, new object[] { globals }));
                        }
                    }
                    break;
                case 4:
                    
					eformals = this.MatchGetErrorArgs(args, env, globals);
                    if (eformals != KStream.theEmptyStream)
                    {
                        result = this.GetInitValueNotFound(env.adjoin(((Frame)(eformals.getHead()))), globals);
                    }
                    break;
            }
            // Also reached when the id had no case. A failed match is not an error under CallX; a
            // bare symbol evaluates to itself.
            if (eformals == KStream.theEmptyStream)
            {
                if (exp == PredefinedSymbols.CallXOperator)
                {
                    result = KStream.theEmptyStream;
                }
                else if ((exp is SymbolAtom))
                {
                    result = exp;
                }
                else
                {
                    throw new OutOfTheLanguageException(exp);
                }
            }
            return result;
        }
        
        /// <summary>
        /// Resumes work deferred by this class. Labels 0, 3 and 5 come from apply's CallX paths, 1
        /// and 4 from the Interleave methods, and 2 from MatchInitValueSegment. state holds, by
        /// position, what the creator packed.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable result = null;
            switch (label)
            {
                case 0:
                    // The adjoined environment passes through the static
                    // InternalFunction.addjoinresult, which every caller shares, before
                    // AddVariable gets it.
                    InternalFunction.addjoinresult = env.adjoin(((Frame)(arg.getHead())));
                    result = this.AddVariable(InternalFunction.addjoinresult, ((Globals)(state[0])));
                    break;
                case 1:
                    
					Flowable result96 = null;
                    Flowable resultx97 = null;
                    try
                    {
                        // tail() computes the rest of the stream, so it runs inside the try: a
                        // NotFound raised while producing a later element still reaches
                        // HandleSetInitValueError. state is { stream, env, globals } as packed by
                        // InterleaveSetInitValue.
                        result96 = ((Flowable)(state[0])).tail();
                    }
                    catch (UserThrownKablokException kablokException)
                    {
                        resultx97 = this.HandleSetInitValueError(kablokException, ((Environment)(state[1])), ((Globals)(state[2])));
                    }
                    // null means nothing was caught. The remainder is then interleaved again, so
                    // the same catch also wraps its next tail.
                    if ((resultx97 == null))
                    {
                        resultx97 = this.InterleaveSetInitValue(result96, ((Environment)(state[1])), ((Globals)(state[2])));
                    }
                    result = resultx97;
                    break;
                case 2:
                    
					// Restarts the segment search one element past the last match, from the frame
					// as it was before VarName was bound. state is { exp, iseg, initialFrame, env,
					// globals }.
					result = this.MatchInitValueSegment(((Compound)(state[0])).cdr, ((Compound)(state[1])), ((Frame)(state[2])), ((Environment)(state[3])), ((Globals)(state[4])));
                    break;
                case 3:
                    InternalFunction.addjoinresult = env.adjoin(((Frame)(arg.getHead())));
                    result = this.SetInitValue(InternalFunction.addjoinresult, ((Globals)(state[0])));
                    break;
                case 4:
                    
					Flowable result98 = null;
                    Flowable resultx99 = null;
                    try
                    {
                        // Same pattern as label 1, for the get path, with HandleGetInitValueError
                        // and InterleaveGetInitValue.
                        result98 = ((Flowable)(state[0])).tail();
                    }
                    catch (UserThrownKablokException kablokException)
                    {
                        resultx99 = this.HandleGetInitValueError(kablokException, ((Environment)(state[1])), ((Globals)(state[2])));
                    }
                    if ((resultx99 == null))
                    {
                        resultx99 = this.InterleaveGetInitValue(result98, ((Environment)(state[1])), ((Globals)(state[2])));
                    }
                    result = resultx99;
                    break;
                case 5:
                    InternalFunction.addjoinresult = env.adjoin(((Frame)(arg.getHead())));
                    result = this.GetInitValue(InternalFunction.addjoinresult, ((Globals)(state[0])));
                    break;
            }
            return result;
        }
        /// <summary>
        /// Branch bodies for conditionals built as ifinternalfunction(a, b, ...). From how the
        /// pairs fit together, a runs when the test holds and b otherwise. AddVariable tests
        /// ProcessingClass (1816/1815). With no class, 1816 tests ProcessingFunction (1814 global,
        /// 1813 function); with a class, 1815 checks the method key. The labels returning TRUE mark
        /// keys that are already recorded, so nothing is added.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable result = null;
            switch (label)
            {
                case 1805:
                    result = Globals.TRUE;
                    break;
                case 1806:
                    result = this.AddMethodVariable(env, globals);
                    break;
                case 1807:
                    result = Globals.TRUE;
                    break;
                case 1808:
                    result = this.AddFunctionVariable(env, globals);
                    break;
                case 1809:
                    result = Globals.TRUE;
                    break;
                case 1810:
                    
					// Records a new global under the key StringAppend(DollarGPrefix, VarName). Its
					// entry is made from the list (Type () . Modifiers), with the Modifiers
					// segment spliced in by crossAppend.
					result = env.lookupVariable(PredefinedSymbols.AddNewVarCurrentFile).apply(env.lookupVariable(PredefinedSymbols.StringAppend).apply(((Sexp)(WellKnownAtoms.DollarGPrefix)).crossCons(env.lookupVariable(PredefinedSymbols.VarName).crossCons(((Flowable)(Compound.nil)))), ((Flowable)(null)), globals).crossCons(env.lookupVariable(PredefinedSymbols.MakeEntry).apply(env.lookupVariable(PredefinedSymbols.List).apply(env.lookupVariable(PredefinedSymbols.Type).crossCons(((Sexp)(Compound.nil)).crossCons(env.lookupVariable(PredefinedSymbols.Modifiers).crossAppend(((Flowable)(Compound.nil))))), ((Flowable)(null)), globals).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals).crossCons(((Flowable)(Compound.nil)))), ((Flowable)(null)), globals);
                    break;
                case 1811:
                    result = Globals.TRUE;
                    break;
                case 1812:
                    
					// Calls Puthash with VarName, the value Gethash returns for GlobalsName in
					// WorkingSet, and ZeroInteger.
					result = env.lookupVariable(PredefinedSymbols.Puthash).apply(env.lookupVariable(PredefinedSymbols.VarName).crossCons(env.lookupVariable(PredefinedSymbols.Gethash).apply(((Sexp)(WellKnownAtoms.GlobalsName)).crossCons(env.lookupVariable(PredefinedSymbols.WorkingSet).crossCons(((Flowable)(Compound.nil)))), ((Flowable)(null)), globals).crossCons(((Sexp)(WellKnownAtoms.ZeroInteger)).crossCons(((Flowable)(Compound.nil))))), ((Flowable)(null)), globals);
                    break;
                case 1813:
                    
					// The function key is DollarFPrefix, ProcessingFunction, DotString and VarName
					// appended. When Gethash on WorkingSet yields null, 1808 adds the variable;
					// otherwise 1807 does nothing.
					result = env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Gethash).apply(env.lookupVariable(PredefinedSymbols.StringAppend).apply(((Sexp)(WellKnownAtoms.DollarFPrefix)).crossCons(env.lookupVariable(PredefinedSymbols.ProcessingFunction).crossCons(((Sexp)(WellKnownAtoms.DotString)).crossCons(env.lookupVariable(PredefinedSymbols.VarName).crossCons(((Flowable)(Compound.nil)))))), ((Flowable)(null)), globals).crossCons(env.lookupVariable(PredefinedSymbols.WorkingSet).crossCons(((Flowable)(Compound.nil)))), ((Flowable)(null)), globals).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals).flatmap(new ifinternalfunction(1808, 1807, this, env, globals));
                    break;
                case 1814:
                    result = this.AddGlobalVariable(env, globals);
                    break;
                case 1815:
                    // The method key is DollarCPrefix, ProcessingClass, DotString,
                    // ProcessingFunction, DotString and VarName appended. A null lookup leads to
                    // 1806, AddMethodVariable.
                    result = env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Gethash).apply(env.lookupVariable(PredefinedSymbols.StringAppend).apply(((Sexp)(WellKnownAtoms.DollarCPrefix)).crossCons(env.lookupVariable(PredefinedSymbols.ProcessingClass).crossCons(((Sexp)(WellKnownAtoms.DotString)).crossCons(env.lookupVariable(PredefinedSymbols.ProcessingFunction).crossCons(((Sexp)(WellKnownAtoms.DotString)).crossCons(env.lookupVariable(PredefinedSymbols.VarName).crossCons(((Flowable)(Compound.nil)))))))), ((Flowable)(null)), globals).crossCons(env.lookupVariable(PredefinedSymbols.WorkingSet).crossCons(((Flowable)(Compound.nil)))), ((Flowable)(null)), globals).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals).flatmap(new ifinternalfunction(1806, 1805, this, env, globals));
                    break;
                case 1816:
                    // Outside a class, a null ProcessingFunction means the variable is global
                    // (1814); otherwise it belongs to a function (1813).
                    result = env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.ProcessingFunction).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals).flatmap(new ifinternalfunction(1814, 1813, this, env, globals));
                    break;
            }
            return result;
        }
        
        /// <summary>
        /// Body for id 3. VarEntry and Result are defined first, as nil, so the try body and the
        /// NotFound handler set existing variables. The value of Result is returned once all
        /// solutions have been forced.
        /// </summary>
        public Flowable GetInitValue(Environment env, Globals globals)
        {
                 ((Sexp)(env.defineVariable(PredefinedSymbols.VarEntry, ((Flowable)(Compound.nil))))).forceAllSolutions();
                 ((Sexp)(env.defineVariable(PredefinedSymbols.Result, ((Flowable)(Compound.nil))))).forceAllSolutions();
                 // Forcing all solutions runs every set of Result, including those done while
                 // tails are computed under the catch.
                 this.TryGetInitValue(env, globals).forceAllSolutions();
                 return env.lookupVariable(PredefinedSymbols.Result);
        }
        
        /// <summary>
        /// The try only covers producing the first element of the lazy body result.
        /// InterleaveGetInitValue puts later elements under the same catch through call label 4.
        /// </summary>
        public Flowable TryGetInitValue(Environment env, Globals globals)
        {
                 Flowable result106 = null;
                 Flowable resultx106 = null;
                 try
                 {
                     result106 = this.GetInitValueTryBody(env, globals);
                 }
                 catch (UserThrownKablokException kablokException)
                 {
                     resultx106 = this.HandleGetInitValueError(kablokException, env, globals);
                 }
                 // resultx106 stays null only when no exception was caught.
                 if ((resultx106 == null))
                 {
                     resultx106 = this.InterleaveGetInitValue(result106, env, globals);
                 }
                 return resultx106;
        }
        
        /// <summary>
        /// Only an exception whose type equals the quoted NotFound symbol is handled. It is passed,
        /// through KCatchInternalFunction, to a fresh closure with id 4 in the same env. Any other
        /// exception is rethrown unchanged.
        /// </summary>
        public Flowable HandleGetInitValueError(UserThrownKablokException c, Environment env, Globals globals)
        {
                 if ((this.MatchGetNotFound(c.type, PairFrame.nil, env, globals) != KStream.theEmptyStream))
                 {
                     return new SymbolInitValueClosure(4, env, globals).flatmap(new KCatchInternalFunction(c, globals));
                 }
                 else
                 {
                     throw c;
                 }
        }
        
        /// <summary>
        /// On a match, returns cframe (PairFrame.nil from the caller) as a frame with no bindings.
        /// That frame is distinct from the empty stream used for "no match".
        /// </summary>
        public Flowable MatchGetNotFound(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
                 Flowable result = null;
                 if ((exp.equalp(new QuotedAtom(PredefinedSymbols.NotFound))))
                 {
                     result = cframe;
                     return result;
                 }
                 else
                 {
                     return KStream.theEmptyStream;
                 }
        }
        
        public Flowable GetInitValueTryBody(Environment env, Globals globals)
        {
                 // crossAppend splices the elements of the VarName segment in as separate
                 // LookupVariable arguments. The resulting entry is stored in VarEntry before it
                 // is read below.
                 env.setVariable(PredefinedSymbols.VarEntry, env.lookupVariable(PredefinedSymbols.LookupVariable).apply(env.lookupVariable(PredefinedSymbols.VarName).crossAppend(((Flowable)(Compound.nil))), ((Flowable)(null)), globals)).forceAllSolutions();
                 // LookupVariable runs before this line; a NotFound thrown there skips setting
                 // Result.
                 return env.setVariable(PredefinedSymbols.Result, env.lookupVariable(PredefinedSymbols.StGetSymbolInitValue).apply(env.lookupVariable(PredefinedSymbols.VarEntry).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals));
        }
        
        public Flowable InterleaveGetInitValue(Flowable result, Environment env, Globals globals)
        {
                 // An empty or one-element stream has no tail left to guard, so it is returned as
                 // is.
                 if (((result == KStream.theEmptyStream) || result.isSingletonStream()))
                 {
                     return result;
                 }
                 else
                 {
                     // Keeps the head and interleaves it with a promise (call label 4) that
                     // computes the tail inside the try.
                     return result.getHead().interleave(new GenericPromise(this, 4, new object[] { result, env, globals }));
                 }
        }

        public Flowable MatchGetInitValueArgs(Compound exp, Environment env, Globals globals)
        {
                 Frame denv = PairFrame.nil;
                 return this.BindGetInitValueSegment(exp, exp, denv, env, globals);
        }
        
        /// <summary>
        /// VarName is bound to the segment from exp to the end of the list; for (a b) that is (a
        /// b), and for () it is an empty segment.
        /// </summary>
        public Flowable BindGetInitValueSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
                 cframe = ((Frame)(cframe.addBinding(new Binding(PredefinedSymbols.VarName, ((Flowable)(new SegmentAtom(exp, ((Compound)(Compound.nil)))))))));
                 return cframe;
        }

        /// <summary>
        /// After a NotFound, Result becomes whatever Segment returns when called with no arguments.
        /// </summary>
        public Flowable GetInitValueNotFound(Environment env, Globals globals)
        {
                 return env.setVariable(PredefinedSymbols.Result, env.lookupVariable(PredefinedSymbols.Segment).apply(((Compound)(Compound.nil)), ((Flowable)(null)), globals));
        }
        
        /// <summary>
        /// Accepts exactly one argument: () and (e f) both give the empty stream.
        /// </summary>
        public Flowable MatchGetErrorArgs(Compound exp, Environment env, Globals globals)
        {
             Frame denv = PairFrame.nil;
             if (((exp != Compound.nil) 
                        && (exp.cdr == Compound.nil)))
             {
                 denv = ((Frame)(denv.addBinding(new Binding(PredefinedSymbols.E, ((Flowable)(exp.car))))));
                 return denv;
             }
             else
             {
                 return KStream.theEmptyStream;
             }
        }

        /// <summary>
        /// Body for id 0. The outcome of the class and function tests is forced here for its side
        /// effects on WorkingSet and the file's records. The caller always gets nil.
        /// </summary>
        public Flowable AddVariable(Environment env, Globals globals)
        {
                 env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.ProcessingClass).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals).flatmap(new ifinternalfunction(1816, 1815, this, env, globals)).forceAllSolutions();
                 return Compound.nil;
        }

        /// <summary>
        /// Takes the first two elements as VarName and Type in order; every later element goes to
        /// Modifiers.
        /// </summary>
        public Flowable MatchAddVariableArgs(Compound exp, Environment env, Globals globals)
        {
             Frame denv = PairFrame.nil;
             if ((exp != Compound.nil))
             {
                 denv = ((Frame)(denv.addBinding(new Binding(PredefinedSymbols.VarName, ((Flowable)(exp.car))))));
                 exp = exp.cdr;
             }
             else
             {
                 return KStream.theEmptyStream;
             }
             if ((exp != Compound.nil))
             {
                 denv = ((Frame)(denv.addBinding(new Binding(PredefinedSymbols.Type, ((Flowable)(exp.car))))));
                 exp = exp.cdr;
             }
             else
             {
                 return KStream.theEmptyStream;
             }
             return this.BindModifiers(exp, exp, denv, env, globals);
        }
        
        /// <summary>
        /// Modifiers spans from exp to the end of the list, so it is empty when exactly two
        /// arguments were given.
        /// </summary>
        public Flowable BindModifiers(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
                 cframe = ((Frame)(cframe.addBinding(new Binding(PredefinedSymbols.Modifiers, ((Flowable)(new SegmentAtom(exp, ((Compound)(Compound.nil)))))))));
                 return cframe;
        }

        /// <summary>
        /// The search starts from the empty frame, with the whole argument list as both the current
        /// position and the segment start.
        /// </summary>
        public Flowable MatchSetInitValueArgs(Compound exp, Environment env, Globals globals)
        {
                 Frame denv = PairFrame.nil;
                 return this.MatchInitValueSegment(exp, exp, denv, env, globals);
        }

        /// <summary>
        /// Tries each split where VarName takes a prefix and Value is the single last element. For
        /// (a b c), VarName is () at (a b c), then (a) at (b c), then (a b) at (c), where Value=c
        /// matches. Each call makes a fresh SegmentAtom because the returned frame keeps this one.
        /// </summary>
        public Flowable MatchInitValueSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
                 Frame initialFrame = cframe;
                 Flowable matched = null;
                 SegmentAtom segment = new SegmentAtom(iseg, exp);
                 cframe = ((Frame)(cframe.addBinding(new Binding(PredefinedSymbols.VarName, ((Flowable)(segment))))));
                 // setEnd runs after exp advances, so the segment always ends where the next try
                 // begins.
                 for (; exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp))
                 {
                     if (((matched = this.MatchInitValue(exp, cframe, env, globals)) != KStream.theEmptyStream))
                     {
                         // Returns the first match and defers the rest of the search to call label
                         // 2, from exp.cdr. In the (a b c) example that restart starts at the
                         // list's end and yields nothing more.
                         return matched.interleave(new GenericPromise(this, 2, new object[] { exp, iseg, initialFrame, env, globals }));
                     }
                 }
                 // Also covers an empty argument list: MatchInitValue(nil) gives the empty stream,
                 // so apply reports no match.
                 return this.MatchInitValue(exp, cframe, env, globals);
        }

        /// <summary>
        /// Succeeds only on a one-element list, binding its element to Value.
        /// </summary>
        public Flowable MatchInitValue(Compound exp, Frame cframe, Environment env, Globals globals)
        {
             if (((exp != Compound.nil) 
                        && (exp.cdr == Compound.nil)))
             {
                 cframe = ((Frame)(cframe.addBinding(new Binding(PredefinedSymbols.Value, ((Flowable)(exp.car))))));
                 return cframe;
             }
             else
             {
                 return KStream.theEmptyStream;
             }
        }

        /// <summary>
        /// Body for id 1. VarEntry is defined first so SetInitValueTryBody can set it. The result
        /// of StSetSymbolInitValue is not returned; the caller gets nil.
        /// </summary>
        public Flowable SetInitValue(Environment env, Globals globals)
        {
             ((Sexp)(env.defineVariable(PredefinedSymbols.VarEntry, ((Flowable)(Compound.nil))))).forceAllSolutions();
             this.TrySetInitValue(env, globals).forceAllSolutions();
             return Compound.nil;
        }
        
        /// <summary>
        /// Same structure as TryGetInitValue. Later elements stay under the catch through call
        /// label 1.
        /// </summary>
        public Flowable TrySetInitValue(Environment env, Globals globals)
        {
                 Flowable result107 = null;
                 Flowable resultx107 = null;
                 try
                 {
                     result107 = this.SetInitValueTryBody(env, globals);
                 }
                 catch (UserThrownKablokException kablokException)
                 {
                     resultx107 = this.HandleSetInitValueError(kablokException, env, globals);
                 }
                 if ((resultx107 == null))
                 {
                     resultx107 = this.InterleaveSetInitValue(result107, env, globals);
                 }
                 return resultx107;
        }
        
        public Flowable InterleaveSetInitValue(Flowable result, Environment env, Globals globals)
        {
                 if (((result == KStream.theEmptyStream) || result.isSingletonStream()))
                 {
                     return result;
                 }
                 else
                 {
                     return result.getHead().interleave(new GenericPromise(this, 1, new object[] { result, env, globals }));
                 }
        }
        
        /// <summary>
        /// A NotFound exception goes, through KCatchInternalFunction, to a fresh closure with id 2.
        /// Any other exception is rethrown.
        /// </summary>
        public Flowable HandleSetInitValueError(UserThrownKablokException c, Environment env, Globals globals)
        {
                 if ((this.MatchSetNotFound(c.type, PairFrame.nil, env, globals) != KStream.theEmptyStream))
                 {
                     return new SymbolInitValueClosure(2, env, globals).flatmap(new KCatchInternalFunction(c, globals));
                 }
                 else
                 {
                     throw c;
                 }
        }
        
        public Flowable MatchSetNotFound(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
                 Flowable result = null;
                 if ((exp.equalp(new QuotedAtom(PredefinedSymbols.NotFound))))
                 {
                     result = cframe;
                     return result;
                 }
                 else
                 {
                     return KStream.theEmptyStream;
                 }
        }
        
        /// <summary>
        /// The entry found for the VarName segment is stored in VarEntry. It is then passed to
        /// StSetSymbolInitValue along with Value, in that order.
        /// </summary>
        public Flowable SetInitValueTryBody(Environment env, Globals globals)
        {
                 env.setVariable(PredefinedSymbols.VarEntry, env.lookupVariable(PredefinedSymbols.LookupVariable).apply(env.lookupVariable(PredefinedSymbols.VarName).crossAppend(((Flowable)(Compound.nil))), ((Flowable)(null)), globals)).forceAllSolutions();
                 return env.lookupVariable(PredefinedSymbols.StSetSymbolInitValue).apply(env.lookupVariable(PredefinedSymbols.VarEntry).crossCons(env.lookupVariable(PredefinedSymbols.Value).crossCons(((Flowable)(Compound.nil)))), ((Flowable)(null)), globals);
        }

        /// <summary>
        /// Same single-argument pattern as MatchGetErrorArgs, binding the exception value to E.
        /// </summary>
        public Flowable MatchSetErrorArgs(Compound exp, Environment env, Globals globals)
        {
             Frame denv = PairFrame.nil;
             if (((exp != Compound.nil) 
                        && (exp.cdr == Compound.nil)))
             {
                 denv = ((Frame)(denv.addBinding(new Binding(PredefinedSymbols.E, ((Flowable)(exp.car))))));
                 return denv;
             }
             else
             {
                 return KStream.theEmptyStream;
             }
        }

        /// <summary>
        /// First records the variable for the current file under the method key, with entry (Type
        /// () . Modifiers). It then adds VarName to the declaration that LookupFunctionDecl returns
        /// for ProcessingFunction. Only the second call's result is returned.
        /// </summary>
        public Flowable AddMethodVariable(Environment env, Globals globals)
        {
                 env.lookupVariable(PredefinedSymbols.AddNewVarCurrentFile).apply(env.lookupVariable(PredefinedSymbols.StringAppend).apply(((Sexp)(WellKnownAtoms.DollarCPrefix)).crossCons(env.lookupVariable(PredefinedSymbols.ProcessingClass).crossCons(((Sexp)(WellKnownAtoms.DotString)).crossCons(env.lookupVariable(PredefinedSymbols.ProcessingFunction).crossCons(((Sexp)(WellKnownAtoms.DotString)).crossCons(env.lookupVariable(PredefinedSymbols.VarName).crossCons(((Flowable)(Compound.nil)))))))), ((Flowable)(null)), globals).crossCons(env.lookupVariable(PredefinedSymbols.MakeEntry).apply(env.lookupVariable(PredefinedSymbols.List).apply(env.lookupVariable(PredefinedSymbols.Type).crossCons(((Sexp)(Compound.nil)).crossCons(env.lookupVariable(PredefinedSymbols.Modifiers).crossAppend(((Flowable)(Compound.nil))))), ((Flowable)(null)), globals).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals).crossCons(((Flowable)(Compound.nil)))), ((Flowable)(null)), globals).forceAllSolutions();
                 return env.lookupVariable(PredefinedSymbols.AddLocalVariable).apply(env.lookupVariable(PredefinedSymbols.LookupFunctionDecl).apply(env.lookupVariable(PredefinedSymbols.ProcessingFunction).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals).crossCons(env.lookupVariable(PredefinedSymbols.VarName).crossCons(((Flowable)(Compound.nil)))), ((Flowable)(null)), globals);
        }
        
        /// <summary>
        /// Same as AddMethodVariable, but the file record uses the function key (DollarFPrefix,
        /// ProcessingFunction, DotString, VarName). It also adds VarName to the same function
        /// declaration.
        /// </summary>
        public Flowable AddFunctionVariable(Environment env, Globals globals)
        {
                 env.lookupVariable(PredefinedSymbols.AddNewVarCurrentFile).apply(env.lookupVariable(PredefinedSymbols.StringAppend).apply(((Sexp)(WellKnownAtoms.DollarFPrefix)).crossCons(env.lookupVariable(PredefinedSymbols.ProcessingFunction).crossCons(((Sexp)(WellKnownAtoms.DotString)).crossCons(env.lookupVariable(PredefinedSymbols.VarName).crossCons(((Flowable)(Compound.nil)))))), ((Flowable)(null)), globals).crossCons(env.lookupVariable(PredefinedSymbols.MakeEntry).apply(env.lookupVariable(PredefinedSymbols.List).apply(env.lookupVariable(PredefinedSymbols.Type).crossCons(((Sexp)(Compound.nil)).crossCons(env.lookupVariable(PredefinedSymbols.Modifiers).crossAppend(((Flowable)(Compound.nil))))), ((Flowable)(null)), globals).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals).crossCons(((Flowable)(Compound.nil)))), ((Flowable)(null)), globals).forceAllSolutions();
                 return env.lookupVariable(PredefinedSymbols.AddLocalVariable).apply(env.lookupVariable(PredefinedSymbols.LookupFunctionDecl).apply(env.lookupVariable(PredefinedSymbols.ProcessingFunction).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals).crossCons(env.lookupVariable(PredefinedSymbols.VarName).crossCons(((Flowable)(Compound.nil)))), ((Flowable)(null)), globals);
        }
        
        /// <summary>
        /// Two independent checks run in order. The first adds the DollarGPrefix key to the current
        /// file if it is absent (1810/1809). The second, when VarName itself is absent from
        /// WorkingSet, runs label 1812 (1812/1811).
        /// </summary>
        public Flowable AddGlobalVariable(Environment env, Globals globals)
        {
                 env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Gethash).apply(env.lookupVariable(PredefinedSymbols.StringAppend).apply(((Sexp)(WellKnownAtoms.DollarGPrefix)).crossCons(env.lookupVariable(PredefinedSymbols.VarName).crossCons(((Flowable)(Compound.nil)))), ((Flowable)(null)), globals).crossCons(env.lookupVariable(PredefinedSymbols.WorkingSet).crossCons(((Flowable)(Compound.nil)))), ((Flowable)(null)), globals).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals).flatmap(new ifinternalfunction(1810, 1809, this, env, globals)).forceAllSolutions();
                 return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Gethash).apply(env.lookupVariable(PredefinedSymbols.VarName).crossCons(env.lookupVariable(PredefinedSymbols.WorkingSet).crossCons(((Flowable)(Compound.nil)))), ((Flowable)(null)), globals).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals).flatmap(new ifinternalfunction(1812, 1811, this, env, globals));
        }
        
        /// <summary>
        /// After a NotFound, StSetSymbolInitValue is still called, with an empty list in place of
        /// the missing entry and the matched Value.
        /// </summary>
        public Flowable SetInitValueNotFound(Environment env, Globals globals)
        {
                 return env.lookupVariable(PredefinedSymbols.StSetSymbolInitValue).apply(((Sexp)(Compound.nil)).crossCons(env.lookupVariable(PredefinedSymbols.Value).crossCons(((Flowable)(Compound.nil)))), ((Flowable)(null)), globals);
        }
    }
}
