/*
 * Implements three closure types for an s-expression evaluator. Each type bundles several small
 * functions behind one apply entry point, and the closureid given at construction picks which
 * function runs. Every apply case either checks that no arguments were passed or binds a single
 * argument to a fixed symbol in a new frame. It then runs the matching method in the closure's
 * environment extended with that frame. When the argument shape does not fit, apply returns an
 * empty stream, returns the expression symbol, or throws. Conditional steps flatmap a boolean
 * result into an ifinternalfunction whose two labels are cases of the same class's ifmethod
 * switch.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;


namespace Zenletia.PHPCA.Closures6 {
/// <summary>
/// Four closures chosen by closureid, all reading LeftSide, Name, StType or Classification from the
/// environment: 0 builds a DollarDot call, 1 stores a classification, 2 builds a Segment call, and
/// 3 applies a handle to StType.
/// </summary>
[System.Serializable]
    public class SlotClosure : ClosureAtom
        {
        /// <summary>
        /// Branch targets for the ifinternalfunction objects made in SetClassification and in case
        /// 374. Label 373 does nothing, and 374 compares Classification with TypeName and branches
        /// again to 372 or 371. Those two differ only in passing TypeName or ExpressionName to
        /// SetContextClassification on LeftSide. A label with no case yields null.
        /// </summary>
        override public Flowable ifmethod(int label,
                                          Environment env,
                                          Globals globals)
            {
            Flowable self = null;
            switch(label)
                {
                    // Branch that leaves the context classification untouched and just yields the
                    // empty list.
                    case 373: self = (Compound)Compound.nil;
                        break;
                    // Calls IsEqual on the two-element list (Classification TypeName), so the
                    // comparison runs only on this branch. Its result is flatmapped into labels
                    // 372 and 371 of this same switch.
                    case 374: self =
                        env.lookupVariable(WellKnownSymbols.IsEqual).
                            apply((env.lookupVariable(WellKnownSymbols.Classification).crossCons(
                                        env.lookupVariable(WellKnownSymbols.TypeName).
                                            crossCons((Flowable)((Flowable)Compound.nil)))),
                                                (Flowable)null,
                                                globals).
                                                    flatmap((InternalFunction)(new ifinternalfunction(372,371,this,env,globals)));
                        break;
                    // Sends SetContextClassification to LeftSide with the one-element list
                    // (ExpressionName) as its arguments.
                    case 371: self = MUtils.the_sexecuting(WellKnownSymbols.SetContextClassification,env.lookupVariable(WellKnownSymbols.LeftSide)).apply(
                                        env.lookupVariable(WellKnownSymbols.ExpressionName).crossCons(((Flowable)Compound.nil)),
                                            (Flowable)null,
                                            globals);
                        break;
                    // Same call as 371 but with (TypeName) as the argument list.
                    case 372: self = MUtils.the_sexecuting(WellKnownSymbols.SetContextClassification,env.lookupVariable(WellKnownSymbols.LeftSide)).apply(
                                        env.lookupVariable(WellKnownSymbols.TypeName).crossCons(((Flowable)Compound.nil)),
                                            (Flowable)null,
                                                globals);
                        break;
                }
            return self;
            }
       /// <summary>
       /// Calls GetHandle with no arguments, then applies whatever it returns to the one-element
       /// list (StType), so GetHandle must yield something applicable. Run by closureid 3.
       /// </summary>
       public Flowable ApplyHandleToType(Environment env,
                             Globals globals)
            {
            return (env.lookupVariable(WellKnownSymbols.GetHandle)).apply(((Compound)Compound.nil),
                                                                    (Flowable)null,
                                                                    globals).apply(
                                                                    env.lookupVariable(WellKnownSymbols.StType).
                                                                            crossCons(((Flowable)Compound.nil)),
                                                                                (Flowable)null,
                                                                                globals);
            }
     /// <summary>
     /// Evaluates CalcHandle on LeftSide with no arguments, appends the one-element list (Name) to
     /// that result, and passes the combined list to Segment. Run by closureid 2.
     /// </summary>
     public Flowable SegmentHandleName(Environment env,
                           Globals globals)
            {
            return (env.lookupVariable(WellKnownSymbols.Segment)).apply(
                                    MUtils.the_sexecuting(WellKnownSymbols.CalcHandle,env.lookupVariable(WellKnownSymbols.LeftSide)).apply(
                                    (Compound)Compound.nil ,
                                    (Flowable)null,
                                     globals).
                                        crossAppend(env.lookupVariable(WellKnownSymbols.Name).
                                                                crossCons(((Flowable)Compound.nil))),
                                                (Flowable)null,
                                                 globals);
            }
     /// <summary>
     /// Accepts only a one-element argument list. For (x) it returns a new frame binding
     /// Classification to x; for () or a longer list it returns the empty stream, which apply
     /// treats as a mismatch.
     /// </summary>
     public Flowable BindClassification(Compound exp,
                            Environment env,
                            Globals globals)
          {
          Frame argFrame = (Frame)PairFrame.nil;
          if (exp != Compound.nil &&
                        ((Flowable)(((Compound)exp).cdr)) == Compound.nil)
            { //This unwrapping is found in every lambda call, and provides us with the
              //"correct interpretation of an argument"
              argFrame = argFrame.addBinding(new Binding(WellKnownSymbols.Classification,((Flowable)(((Compound)exp).car))));
              return argFrame;
            }
          else return KStream.theEmptyStream;
          }
      /// <summary>
      /// Run by closureid 1 after BindClassification succeeds. It may first update the context
      /// classification through LeftSide, then always records Classification as
      /// ContextClassification.
      /// </summary>
      public Flowable SetClassification(Environment env,
                             Globals globals)
            {
            // Only when LeftSide is a VjReference does this reach branch 374 and its IsEqual test;
            // otherwise 373 does nothing. forceAllSolutions makes the lazy flatmap run now, before
            // the assignment below, and its result is discarded.
            IsLeftSideVjReference(env,globals).flatmap((InternalFunction)(new ifinternalfunction(374,373,this,env,globals))).forceAllSolutions();
            // Runs regardless of which branch was taken above, and returns whatever setVariable
            // returns.
            return env.setVariable(WellKnownSymbols.ContextClassification,env.lookupVariable(WellKnownSymbols.Classification));
            }
     /// <summary>
     /// Tests only the head of LeftSide. It turns MatchVjReference's frame-or-empty-stream outcome
     /// into Globals.TRUE or Globals.FALSE so the result can drive flatmap.
     /// </summary>
     public Flowable IsLeftSideVjReference(Environment env,
                           Globals globals)
            {
            Sexp testvar = env.lookupVariable(WellKnownSymbols.LeftSide).getHead();
            Flowable satisfier = null;
            if ((satisfier = MatchVjReference(testvar,PairFrame.nil,env, globals))
                       != KStream.theEmptyStream) return Globals.TRUE;
            else
                {
                return Globals.FALSE;
                }
            }
     /// <summary>
     /// Matcher-style test that binds nothing. It returns the incoming frame unchanged when
     /// AMHelper.isType reports expr as a VjReference, and otherwise returns the empty stream,
     /// meaning no match.
     /// </summary>
     public Flowable MatchVjReference(Sexp expr,Frame cframe,
                            Environment env,
                            Globals globals) {
        if (!AMHelper.isType(WellKnownSymbols.VjReference, expr, env, globals)) return KStream.theEmptyStream;
        else return cframe;
    }
     /// <summary>
     /// Calls Clone on LeftSide with no arguments, conses the clone in front of the one-element
     /// list (Name), and passes the two-element list (clone Name) to DollarDot. Run by closureid 0.
     /// </summary>
     public Flowable DollarDotName(Environment env,
                            Globals globals)
            {
            return (env.lookupVariable(WellKnownSymbols.DollarDot)).apply(
                                    MUtils.the_sexecuting(WellKnownSymbols.Clone,
                                                                                env.lookupVariable(WellKnownSymbols.LeftSide)).apply(
                                                                                    (Compound)Compound.nil,
                                                                                    (Flowable)null,
                                                                                    globals).
                                                                        crossCons(env.lookupVariable(WellKnownSymbols.Name).
                                                                                                crossCons(((Flowable)Compound.nil))),
                                                                                (Flowable)null,
                                                                                globals);
            }
     /// <summary>
     /// Selects which method apply dispatches to; set once by the constructor.
     /// </summary>
     private int closureid = 0;
     public SlotClosure(int cid,Environment env,Globals globals) : base(env) {closureid = cid;}
     /// <summary>
     /// args is the evaluated argument list and exp is the expression being evaluated. Cases 0, 2
     /// and 3 require an empty argument list, and case 1 requires exactly one argument. On a
     /// mismatch cFrame becomes the empty stream and the fallback below runs; an id with no case
     /// returns null.
     /// </summary>
     public override Flowable apply (Compound args,
                                  Flowable exp,
                                  Globals globals)
        {
            Flowable self = null;
            Frame cFrame = (Frame)PairFrame.nil;
            switch(closureid)
                {
                case 3: if(args == Compound.nil)
                                    {cFrame = (Frame)PairFrame.nil;
                                    // adjoin extends the captured environment with the head of the
                                    // frame before the method runs; here the frame is
                                    // PairFrame.nil because no argument was bound.
                                    self = ApplyHandleToType (
                                                    env.adjoin(cFrame.getHead()),
                                                    globals);}
                        //Don't implement nondeterministic choice,since the first
                        //choice will probably work
                        else cFrame = (Frame)KStream.theEmptyStream;
                        break;
               case 2:  if(args == Compound.nil)
                                    {cFrame = (Frame)PairFrame.nil;
                                    self = SegmentHandleName (
                                                    env.adjoin(cFrame.getHead()),
                                                    globals);}
                        //Don't implement nondeterministic choice,since the first
                        //choice will probably work
                        else cFrame = (Frame)KStream.theEmptyStream;
                        break;
                // The result is cast to Frame whether it is a binding frame or the empty stream,
                // and the comparison below tells the two apart.
                case 1: cFrame = (Frame)BindClassification(args,env,globals);
                            if(cFrame!=KStream.theEmptyStream)
                                self = SetClassification(env.adjoin((cFrame.getHead())), globals);
                        break;
                case 0: if(args == Compound.nil)
                                    {cFrame = (Frame)PairFrame.nil;
                                    self = DollarDotName(env.adjoin((cFrame.getHead())),
                                                globals);}
                        //Don't implement nondeterministic choice,since the first
                        //choice will probably work
                        else cFrame = (Frame)KStream.theEmptyStream;
                        break;
                }
            // Fallback for an argument mismatch: under CallXOperator the call simply has no
            // solutions, a symbol expression is returned as itself, and any other expression
            // raises OutOfTheLanguageException.
            if(cFrame == KStream.theEmptyStream)
                if(exp == WellKnownSymbols.CallXOperator) self = KStream.theEmptyStream;
                else if (exp is SymbolAtom) self=exp;
                else throw new OutOfTheLanguageException(exp);
            return self;
        }
    }

/// <summary>
/// Four closures about naming and the current self: 0 stores the bound Me into TSelf, 1 reads TSelf
/// back, 2 runs GeneralNameCorrection on a name, and 3 joins LeftSide's names and Name with a dot
/// literal.
/// </summary>
[System.Serializable]
    public class StreamClosure : ClosureAtom
        {
        /// <summary>
        /// Builds the three-element list (names Dot Name), where names is the result of sending
        /// AppendNames to LeftSide with no arguments and Dot comes from SexpLiterals. That list is
        /// passed to StringAppend. Run by closureid 3.
        /// </summary>
        public Flowable AppendDottedName(Environment env,
                              Globals globals)
            {
            return (env.lookupVariable(WellKnownSymbols.StringAppend)).apply(
                                (MUtils.the_sexecuting(WellKnownSymbols.AppendNames,
                                                                            env.lookupVariable(WellKnownSymbols.LeftSide)).apply(
                                                                            (Compound)Compound.nil,
                                                                            (Flowable)null,
                                                                            globals).
                                                                crossCons(((Sexp)SexpLiterals.Dot).
                                                                            crossCons(env.lookupVariable(WellKnownSymbols.Name).
                                                                                        crossCons(((Flowable)Compound.nil))))),
                                                (Flowable)null,
                                                globals);
            }
     /// <summary>
     /// Same one-argument unwrapping as the other Bind methods, binding Name to the sole argument.
     /// An empty or longer list gives the empty stream.
     /// </summary>
     public Flowable BindName(Compound exp,
                            Environment env,
                            Globals globals)
            {
            Frame argFrame = (Frame)PairFrame.nil;
            if (exp != Compound.nil && 
                        ((Flowable)(((Compound)exp).cdr)) == Compound.nil)
            { //This unwrapping is found in every lambda call, and provides us with the
              //"correct interpretation of an argument"
              argFrame = argFrame.addBinding(new Binding(WellKnownSymbols.Name,((Flowable)(((Compound)exp).car))));
              return argFrame;
            }
          else return KStream.theEmptyStream;
            }
     /// <summary>
     /// Passes the bound Name as a one-element list to GeneralNameCorrection and returns its result
     /// unchanged. Run by closureid 2 after BindName succeeds.
     /// </summary>
     public Flowable CorrectName(Environment env,
                           Globals globals)
            {
            return (env.lookupVariable(WellKnownSymbols.GeneralNameCorrection)).apply(
                                                    (Compound)(env.lookupVariable(WellKnownSymbols.Name).
                                                                crossCons(((Flowable)Compound.nil))),
                                                (Flowable)null,
                                                globals);
            }
     /// <summary>
     /// Returns the current value of TSelf, which SetSelf (closureid 0) assigns. Takes no arguments
     /// and does no other work.
     /// </summary>
     public Flowable GetSelf(Environment env,
                            Globals globals)
            {
            return (env.lookupVariable(WellKnownSymbols.TSelf));
            }
     /// <summary>
     /// Binds Me to the single argument, or yields the empty stream for zero or several arguments.
     /// </summary>
     public Flowable BindMe(Compound exp,
                           Environment env,
                           Globals globals)
            {
            Frame argFrame = (Frame)PairFrame.nil;
            if (exp != Compound.nil &&
                        ((Flowable)(((Compound)exp).cdr)) == Compound.nil)
            { //This unwrapping is found in every lambda call, and provides us with the
              //"correct interpretation of an argument"
              argFrame = argFrame.addBinding(new Binding(WellKnownSymbols.Me,((Flowable)(((Compound)exp).car))));
              return argFrame;
            }
          else return KStream.theEmptyStream;
            }
     /// <summary>
     /// Copies the argument bound as Me into TSelf with setVariable and returns whatever
     /// setVariable returns.
     /// </summary>
     public Flowable SetSelf(Environment env,
                           Globals globals)
            {
            return env.setVariable(WellKnownSymbols.TSelf,env.lookupVariable(WellKnownSymbols.Me));
            }

     /// <summary>
     /// Selects which method apply dispatches to; set once by the constructor.
     /// </summary>
     private int closureid = 0;
     public StreamClosure(int cid,Environment env,Globals globals) : base(env) {closureid = cid;}
     /// <summary>
     /// Dispatch follows the same pattern as SlotClosure.apply: cases 1 and 3 require no arguments,
     /// while cases 0 and 2 require exactly one.
     /// </summary>
     public override Flowable apply (Compound args,
                                  Flowable exp,
                                  Globals globals)
        {
            Flowable self = null;
            Frame cFrame = (Frame)PairFrame.nil;
            switch(closureid)
                {
                case 3: if(args == Compound.nil)
                                    {cFrame = (Frame)PairFrame.nil;
                                    self = AppendDottedName (
                                                    env.adjoin(cFrame.getHead()),
                                                    globals);}
                        //Don't implement nondeterministic choice,since the first
                        //choice will probably work
                        else cFrame = (Frame)KStream.theEmptyStream;
                        break;
                // Only the one-argument shape reaches CorrectName; other shapes leave cFrame as
                // the empty stream for the fallback below.
                case 2: cFrame = (Frame)BindName(args,env,globals);
                        if(cFrame!=KStream.theEmptyStream)
                                self = CorrectName(env.adjoin((cFrame.getHead())), globals);
                        break;
                case 1: if(args == Compound.nil)
                                    {cFrame = (Frame)PairFrame.nil;
                                    self = GetSelf(env.adjoin((cFrame.getHead())),
                                                globals);}
                        //Don't implement nondeterministic choice,since the first
                        //choice will probably work
                        else cFrame = (Frame)KStream.theEmptyStream;
                        break;
                // Only a single argument reaches SetSelf, so TSelf is never changed by a call with
                // the wrong argument count.
                case 0: cFrame = (Frame)BindMe(args,env,globals);
                        if(cFrame!=KStream.theEmptyStream)
                            self = SetSelf(env.adjoin(cFrame.getHead()), globals);
                        break;
                }
            if(cFrame == KStream.theEmptyStream)
                if(exp == WellKnownSymbols.CallXOperator) self = KStream.theEmptyStream;
                else if (exp is SymbolAtom) self=exp;
                else throw new OutOfTheLanguageException(exp);
            return self;
        }
    }

/// <summary>
/// Four closures for procedure data: 3 stores a parameters list, 2 accepts a value and yields nil,
/// 1 computes IsFromUser unless the stored value is non-null, and 0 runs closureid 1 in the current
/// environment.
/// </summary>
[System.Serializable]
    public class ProcedureClosure : ClosureAtom
        {
        /// <summary>
        /// Branch targets for the IsNull test in ComputeIsFromUser. Label 367 returns the value
        /// saved in Temp. Label 368 calls GetHandle with no arguments, passes the one-element list
        /// (handle) to StIsFromUser, and stores that result in IsFromUser.
        /// </summary>
        override public Flowable ifmethod(int label,
                                          Environment env,
                                          Globals globals)
            {
            Flowable self = null;
            switch(label)
                {
                    // Returns the earlier IsFromUser value that ComputeIsFromUser saved in Temp.
                    case 367: self =
                                env.lookupVariable(WellKnownSymbols.Temp);
                        break;
                    // Yields setVariable's return value rather than the StIsFromUser result
                    // itself.
                    case 368: self =
                        env.setVariable(WellKnownSymbols.IsFromUser,
                            env.lookupVariable(WellKnownSymbols.StIsFromUser).apply(
                                env.lookupVariable(WellKnownSymbols.GetHandle).
                                    apply((Compound)Compound.nil ,
                                        (Flowable)null,
                                        globals).
                                    crossCons(((Flowable)Compound.nil)),
                                    (Flowable)null,
                                    globals));
                        break;
                }
            return self;
            }
        /// <summary>
        /// One-argument unwrapping that binds Params. For example, args ((a b)) binds Params to (a
        /// b), while () or (a b) yields the empty stream.
        /// </summary>
        public Flowable BindParams(Compound exp,
                              Environment env,
                              Globals globals)
            {
            Frame argFrame = (Frame)PairFrame.nil;
            if (exp != Compound.nil
                    && ((Flowable)(((Compound)exp).cdr)) == Compound.nil)
            { //This unwrapping is found in every lambda call, and provides us with the
              //"correct interpretation of an argument"
              argFrame = argFrame.addBinding(new Binding(WellKnownSymbols.Params,((Flowable)(((Compound)exp).car))));
              return argFrame;
            }
          else return KStream.theEmptyStream;
            }
     /// <summary>
     /// Copies the bound Params into the ParametersList variable with setVariable. Run by closureid
     /// 3.
     /// </summary>
     public Flowable SetParametersList(Environment env,
                           Globals globals)
            {
            return env.setVariable(WellKnownSymbols.ParametersList,env.lookupVariable(WellKnownSymbols.Params));
            }
     /// <summary>
     /// Binds Value to the single argument; closureid 2 then calls ReturnNil, which does not read
     /// it.
     /// </summary>
     public Flowable BindValue(Compound exp,
                            Environment env,
                            Globals globals)
            {
            Frame argFrame = (Frame)PairFrame.nil;
            if (exp != Compound.nil &&
                        ((Flowable)(((Compound)exp).cdr)) == Compound.nil)
            { //This unwrapping is found in every lambda call, and provides us with the
              //"correct interpretation of an argument"
              argFrame = argFrame.addBinding(new Binding(WellKnownSymbols.Value,((Flowable)(((Compound)exp).car))));
              return argFrame;
            }
          else return KStream.theEmptyStream;
            }
     /// <summary>
     /// Always returns the empty list, whatever env holds.
     /// </summary>
     public Flowable ReturnNil(Environment env,
                            Globals globals)
            {
            return Compound.nil;
            }
     /// <summary>
     /// Builds a fresh ProcedureClosure with id 1 over this env and calls it with no arguments, so
     /// it returns whatever ComputeIsFromUser returns. An empty argument list is what case 1
     /// requires.
     /// </summary>
     public Flowable RunBody(Environment env,
                            Globals globals)
            {
            return (new ProcedureClosure(1,env,globals)).apply(
                                                    (Compound)Compound.nil,
                                                    (Flowable)null,
                                                     globals);
            }
     /// <summary>
     /// Defines Temp as the current IsFromUser and forces that definition so Temp exists before
     /// IsNull reads it. IsNull(Temp) then selects 368 or 367 in ifmethod: one recomputes and
     /// stores IsFromUser, and the other returns the saved Temp.
     /// </summary>
     public Flowable ComputeIsFromUser(Environment env,
                           Globals globals)
            {
            (((Sexp)env.defineVariable(WellKnownSymbols.Temp,env.lookupVariable(WellKnownSymbols.IsFromUser)))).
                            forceAllSolutions();
            return (env.lookupVariable(WellKnownSymbols.IsNull)).apply(
                                    (env.lookupVariable(WellKnownSymbols.Temp).
                                                                crossCons(((Flowable)Compound.nil))),
                                                (Flowable)null,
                                                globals).flatmap((InternalFunction)(new ifinternalfunction(368,367,this,env,globals)));
            }

     /// <summary>
     /// Selects which method apply dispatches to; set once by the constructor.
     /// </summary>
     private int closureid = 0;
     public ProcedureClosure(int cid,Environment env,Globals globals) : base(env) {closureid = cid;}
     /// <summary>
     /// Cases 0 and 1 take no arguments, and cases 2 and 3 take exactly one. A mismatch falls back
     /// the same way as in the other closures.
     /// </summary>
     public override Flowable apply (Compound args,
                                  Flowable exp,
                                  Globals globals)
        {
            Flowable self = null;
            Frame cFrame = (Frame)PairFrame.nil;
            switch(closureid)
                {
                // Case 1 is also reached from RunBody, which always passes the empty argument
                // list.
                case 1: if(args == Compound.nil)
                                    {cFrame = (Frame)PairFrame.nil;
                                    self = ComputeIsFromUser (
                                                    env.adjoin(cFrame.getHead()),
                                                    globals);}
                        //Don't implement nondeterministic choice,since the first
                        //choice will probably work
                        else cFrame = (Frame)KStream.theEmptyStream;
                        break;
                case 3: cFrame = (Frame)BindParams(args,env,globals);
                        if(cFrame!=KStream.theEmptyStream)
                                self = SetParametersList(env.adjoin((cFrame.getHead())), globals);
                        break;
                case 2: cFrame = (Frame)BindValue(args,env,globals);
                        if(cFrame!=KStream.theEmptyStream)
                                self = ReturnNil(env.adjoin((cFrame.getHead())), globals);
                        break;
                case 0: if(args == Compound.nil)
                                    {cFrame = (Frame)PairFrame.nil;
                                    self = RunBody(env.adjoin((cFrame.getHead())),
                                                globals);}
                        //Don't implement nondeterministic choice,since the first
                        //choice will probably work
                        else cFrame = (Frame)KStream.theEmptyStream;
                        break;
                }
            // CallXOperator means no solutions, a SymbolAtom expression is returned unevaluated,
            // and anything else throws OutOfTheLanguageException.
            if(cFrame == KStream.theEmptyStream)
                if(exp == WellKnownSymbols.CallXOperator) self = KStream.theEmptyStream;
                else if (exp is SymbolAtom) self=exp;
                else throw new OutOfTheLanguageException(exp);
            return self;
        }
    }
}
