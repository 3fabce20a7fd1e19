/*
 * Builds a text report from the entries of a hash table kept in the SolvedTypesTable variable, and
 * also provides the closures that create, write and read that table. InferenceClosure is one
 * closure class that acts as several callables, chosen by closureid in apply. The main routine
 * (closureid 3) resets SymbolS and SymbolK and an empty Pairs segment, then lets Maphash feed the
 * table entries to closure 4, which appends one pair each. It sorts Pairs with closure 5 as the
 * ordering test, then repeatedly removes the first pair and passes it to closure 6, which grows
 * SymbolS. The loop ends only through a UserThrownKablokException whose type is the quoted
 * EndSymbol, and RunGuarded catches it.
 */
namespace PHPTyper.Closures4 {
    /// <summary>
    /// Behaviour is chosen in two places: apply switches on the closureid set in the constructor,
    /// and ifmethod and call switch on a label supplied by the runtime helper objects created
    /// below.
    /// </summary>
    [System.Serializable]
    public class InferenceClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Targets of the ifinternalfunction objects built in SolveUntilStable. Labels 569 and 570
        /// give the constant TRUE or FALSE, and 571 and 572 are the two actions a loop step can
        /// take. An unknown label returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label) {
                case 571:
                // Calls whatever the BreakSymbol variable holds, with no arguments. Since the loop
                // in SolveUntilStable has no exit of its own, this call only ends the loop if it
                // throws.
                result = env.lookupVariable(Symbols.BreakSymbol).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
                break;
                case 572:
                // One loop step: takes the first pair off Ss and passes it to closure 6.
                result = (PrepareRelations(env, globals));
                break;
                case 569:
                result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                break;
                case 570:
                result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
            }
            return result;
        }
        /// <summary>
        /// Body of closure 3. SymbolS starts as the value of the Newline variable and SymbolK as
        /// zero. Pairs starts as an empty segment, and Maphash is then called with closure 4 and
        /// the SolvedTypesTable value, so Pairs collects the entries that closure 4 appends. Each
        /// step is forced at once because the calls return lazy streams, and skipping
        /// forceAllSolutions would leave the side effects undone.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunMain(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(Symbols.SymbolS,((env).lookupVariable(Symbols.NewlineSymbol))))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(Symbols.SymbolK,((Constants.ZeroAtom))))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(Symbols.PairsSymbol,((env).lookupVariable(Symbols.SegmentSymbol)).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals)))).forceAllSolutions();
            ((env).lookupVariable(Symbols.MaphashSymbol)).apply(((new InferenceClosure(4,env,globals))).crossCons(((env).lookupVariable(Symbols.SolvedTypesTableSymbol)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).forceAllSolutions();
            // Reorders Pairs with closure 5 as the comparison, which compares the first elements
            // of two pairs with StringCiLessEqual, so later steps take the pairs in
            // case-insensitive order of their first elements.
            env.setVariable(Symbols.PairsSymbol, ((env).lookupVariable(Symbols.SegmentSortSymbol)).apply(((env).lookupVariable(Symbols.PairsSymbol)).crossCons(((new InferenceClosure(5,env,globals))).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals)).forceAllSolutions();
            // Forced so that all appends to SymbolS take place before SymbolS is read on the next
            // line.
            AnalyzeBlock(env,globals).forceAllSolutions();
            // The result is the text that closure 6 has accumulated in SymbolS. The value of
            // AnalyzeBlock itself is discarded.
            return env.lookupVariable(Symbols.SymbolS);
        }
        /// <summary>
        /// Makes a child environment holding the loop state. SymbolX is first defined as the result
        /// of calling Fail, and Ss is a working reference to the sorted Pairs that PrepareRelations
        /// shortens one pair at a time.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AnalyzeBlock(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // A new child scope keeps SymbolX and Ss out of the environment shared with RunMain.
            // Their definitions therefore end with this call.
            env = new Zenletia.Kablok.Runtime.evaluator.environments.Environment(env);
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(Symbols.SymbolX,((env).lookupVariable(Symbols.FailSymbol)).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals)))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(Symbols.SsSymbol,((env).lookupVariable(Symbols.PairsSymbol))))).forceAllSolutions();
            // Runs the loop inside the scope just built. The value is always nil from ExecuteBody.
            return(ExecuteBody(env,globals));
        }
        /// <summary>
        /// Runs the guarded loop in one more nested scope, forces every result so the loop's side
        /// effects happen, and then drops them.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExecuteBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Another child scope, so nothing the guarded code defines can overwrite SymbolX or Ss
            // in AnalyzeBlock's scope.
            env = new Zenletia.Kablok.Runtime.evaluator.environments.Environment(env);
            RunGuarded(env,globals).forceAllSolutions();
            // The value here is always nil, whatever the loop produced or how it ended.
            return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
        }
        /// <summary>
        /// Catch handler for the try in RunGuarded and for the deferred tail in call label 3. If
        /// the thrown type equals the quoted EndSymbol, the exception's contents become the result.
        /// Any other type is rethrown unchanged, so that exception propagates out of the loop.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable HandleUserThrow(Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException c,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // MatchThrowType returns the empty stream exactly when the type does not match.
            // Comparing by reference against theEmptyStream is how "no match" is detected.
            if ((Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream == (MatchThrowType(c.type,Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil,env,globals)))) {
             throw c;
            }
            // A matching throw is turned into an ordinary value, which is how the endless loop in
            // SolveUntilStable finishes normally.
            return c.getContents();
        }
        /// <summary>
        /// Makes the same catch handler cover the rest of a lazy result stream. An empty or
        /// single-element stream is returned as is. Otherwise the head is interleaved with a
        /// promise that, when forced, runs call label 3 to fetch the tail under the same handler
        /// and then recurses here.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveRest(Zenletia.Kablok.Runtime.evaluator.streams.Flowable result,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The reference check against theEmptyStream is done first, before isSingletonStream
            // is called on the stream.
            if ((Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream == (result)) ||result.isSingletonStream()) {
             return result;
            }
             else {
             // The promise holds the whole stream plus env and globals in a three-slot array. Call
             // label 3 reads them back by these positions, so the order must stay result, env,
             // globals.
             return(((result.getHead()).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,3,new object[]{result,env,globals})))); };
        }
        /// <summary>
        /// Wraps SolveUntilStable in a handler for UserThrownKablokException. retval stays null
        /// unless the handler ran, and that null check decides whether the normal result still
        /// needs wrapping.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunGuarded(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable retval1 = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable retval = null;
            try  {
             // Because SolveUntilStable loops with no exit of its own, an exception is the only
             // way control reaches the next statement.
             retval1 = SolveUntilStable(env,globals);
            }
            catch ( Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException c) {
             // For a matching throw the handler's value becomes the result, and InterleaveRest
             // below is skipped.
             retval = HandleUserThrow(c,env,globals);
            }
            // Reached with a null retval only when no exception was caught. The normal result is
            // then passed on with its lazy tail guarded.
            if ((retval) == null)             retval = InterleaveRest(retval1,env,globals);
            return retval;
        }
        /// <summary>
        /// Throw-type test used by HandleUserThrow. It returns the given frame when exp equals the
        /// quoted EndSymbol and the empty stream otherwise, so callers only check for emptiness.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchThrowType(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable retval = null;
            // equalp compares by structure, so any QuotedAtom of EndSymbol matches, not just one
            // particular instance.
            if (!(exp).equalp(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.QuotedAtom(Symbols.EndSymbol)))
             return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
             else {
             // The frame stands in as the non-empty "matched" marker. HandleUserThrow passes
             // PairFrame.nil here.
             retval = cframe;
             return retval;
            }
        }
        /// <summary>
        /// Loop driver over Ss. Each pass calls EmptySegmentPredicate on Ss, turns its result into
        /// TRUE or FALSE through labels 570 and 569, and then through labels 572 and 571 either
        /// runs PrepareRelations or calls Break. The for statement has no condition and no break,
        /// so the only way out is an exception.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveUntilStable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // No exit here. Ending the loop depends on the Break call or another call throwing a
            // UserThrownKablokException that RunGuarded catches.
            for( ; true ; )             {
                        ((((env).lookupVariable(Symbols.EmptySegmentPredicateSymbol)).apply(((env).lookupVariable(Symbols.SsSymbol)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(570,569,this,env,globals))).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(572,571,this,env,globals)).forceAllSolutions();
            }
            return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
        }
        /// <summary>
        /// One step of the loop. It passes SegmentFirst of Ss to closure 6, which appends that pair
        /// to SymbolS, and then sets Ss to SegmentRest of Ss. The closure must be applied before Ss
        /// is advanced, or the first pair would be skipped.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable PrepareRelations(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            env = new Zenletia.Kablok.Runtime.evaluator.environments.Environment(env);
            // Closure 6 is created with this step's new scope as its environment, so its
            // setVariable calls on SymbolS and SymbolK are made through that scope. Its return
            // value is stored in SymbolX.
            env.setVariable(Symbols.SymbolX, ((new InferenceClosure(6,env,globals))).apply(((((env).lookupVariable(Symbols.SegmentFirstSymbol)).apply(((env).lookupVariable(Symbols.SsSymbol)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals))).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals)).forceAllSolutions();
            // Shortens Ss by one pair, which is what eventually makes EmptySegmentPredicate give
            // its other answer.
            env.setVariable(Symbols.SsSymbol, ((env).lookupVariable(Symbols.SegmentRestSymbol)).apply(((env).lookupVariable(Symbols.SsSymbol)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals)).forceAllSolutions();
            return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
        }
        /// <summary>
        /// Argument matcher for closure 6. It takes exactly one argument, and that argument must be
        /// a ListAtom with at least two elements. For any other shape it returns the empty stream,
        /// which apply treats as no match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ParseSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // Accepts a list of exactly one element. Both nil and lists of two or more fail.
            if (((!(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil == (exp)) &&        (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil == (exp.cdr))))) {
             return(ParseListAtom((exp).car,cframe,env,globals));
            }
             else {
             return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;};
        }
        /// <summary>
        /// Unpacks a ListAtom into its expanded contents for BindArgumentList. Values of other
        /// types give the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ParseListAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // getExpandedListContent gives a Compound, so the first element and the rest can be
            // taken apart with car and cdr.
            if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ListAtom))             return(BindArgumentList((((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ListAtom)exp)).getExpandedListContent(),cframe,env,globals));
             else {
             return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;};
        }
        /// <summary>
        /// Binds SymbolX to the first element and passes the rest on to be bound as SymbolY. For
        /// contents (p q r), SymbolX is p and SymbolY gets the rest after withEndingAtomToKons. An
        /// empty list, or one with only one element, returns the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindArgumentList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // addBinding returns the extended frame, so the result must be stored back in cframe
            // or the binding would be lost.
            if ((!(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil == (exp)))) {            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.SymbolX,(exp.car)));            exp = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp.cdr;}
             else {
             return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
            // A second element must exist. A one-element list fails here.
            if ((!(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil == (exp))))             return(BindTail(exp.withEndingAtomToKons(),cframe,env,globals));
             else {
             return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;};
        }
        /// <summary>
        /// Adds the SymbolY binding and returns the finished frame as the match result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTail(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.SymbolY,(exp)));
            return cframe;
        }
        /// <summary>
        /// Body of closure 6. It sets SymbolK to Plus of one and SymbolK, then sets SymbolS to
        /// Format called with nil, FormatStringAtom, the old SymbolS, the value returned by that
        /// SymbolK update, SymbolX and SymbolY. For example, with SymbolK at 0 the counter passed
        /// is based on 1 and SymbolK is left at 1.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable UpdateRelation(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // SymbolS is looked up before the SymbolK update runs, and SymbolX and SymbolY are
            // looked up after it, following C#'s left-to-right evaluation of receivers and
            // arguments.
            return((env).setVariable(Symbols.SymbolS, ((env).lookupVariable(Symbols.FormatSymbol)).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).crossCons(((Constants.FormatStringAtom).crossCons(((env).lookupVariable(Symbols.SymbolS)).crossCons(((env).setVariable(Symbols.SymbolK, ((env).lookupVariable(Symbols.PlusSymbol)).apply((((Constants.OneAtom)).crossCons(((env).lookupVariable(Symbols.SymbolK)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null,globals))).crossCons(((env).lookupVariable(Symbols.SymbolX)).crossCons(((env).lookupVariable(Symbols.SymbolY)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))),null,globals)));
        }
        /// <summary>
        /// Argument matcher for closure 5, the sort comparison. The first argument must be a list
        /// with at least two elements, and its head is bound to SymbolA. Every frame produced is
        /// then passed with the remaining arguments to call label 0, which matches the second
        /// argument.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ProcessPairs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((!(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil == (exp)))) {
             Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
             // Matches only the first argument and starts from an empty frame, so later bindings
             // build on SymbolA and SymbolB.
             result = (ParseFirstElement((exp).car,cframe,env,globals));
             // The state array holds the remaining arguments, env and globals, in the order that
             // call label 0 reads them.
             return(result.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,0,new object[]{exp.cdr,env,globals})));
            }
             else {
             return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;};
        }
        /// <summary>
        /// Second half of closure 5's matcher. There must be exactly one remaining argument, and it
        /// must be a list with at least two elements. Its head becomes SymbolX in the frame already
        /// holding SymbolA.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ParseSingleExpression(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil == (exp)) && (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil == (exp.cdr)))            return(ParseExpressionAtom((exp).car,cframe,env,globals));
             else {
             return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;};
        }
        /// <summary>
        /// Only a ListAtom is accepted, and its expanded contents go to BindExpressionList. Other
        /// values give the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ParseExpressionAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ListAtom))             return(BindExpressionList((((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ListAtom)exp)).getExpandedListContent(),cframe,env,globals));
             else {
             return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;};
        }
        /// <summary>
        /// Binds SymbolX to the first element and requires a second element to exist. The rest is
        /// checked but not bound, because IdentityFrame discards it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindExpressionList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((!(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil == (exp)))) {            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.SymbolX,(exp.car)));            exp = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp.cdr;}
             else {
             return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
            // Only the length is checked here. The rest after withEndingAtomToKons is passed along
            // but never bound.
            if ((!(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil == (exp))))             return(IdentityFrame(exp.withEndingAtomToKons(),cframe,env,globals));
             else {
             return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;};
        }
        /// <summary>
        /// Returns the frame without binding exp, which finishes the second match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable IdentityFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return cframe;
        }
        /// <summary>
        /// Start of closure 5's first-argument match. Only a ListAtom is accepted, and its contents
        /// are split by BindTypeAndRest.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ParseFirstElement(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ListAtom))             return(BindTypeAndRest((((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ListAtom)exp)).getExpandedListContent(),cframe,env,globals));
             else {
             return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;};
        }
        /// <summary>
        /// Binds SymbolA to the first element and passes the rest on to be bound as SymbolB.
        /// Contents shorter than two elements give the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTypeAndRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((!(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil == (exp)))) {            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.SymbolA,(exp.car)));            exp = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp.cdr;}
             else {
             return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
            // As in BindArgumentList, a one-element list fails here.
            if ((!(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil == (exp))))             return(BindTypeTail(exp.withEndingAtomToKons(),cframe,env,globals));
             else {
             return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;};
        }
        /// <summary>
        /// Adds SymbolB and returns the frame. EvaluateLookupRelation does not read SymbolB.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTypeTail(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.SymbolB,(exp)));
            return cframe;
        }
        /// <summary>
        /// Body of closure 5. It applies StringCiLessEqual to the first elements of the two pairs,
        /// SymbolA from the first and SymbolX from the second, so the comparison ignores case and
        /// everything after each first element.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateLookupRelation(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return((env).lookupVariable(Symbols.StringCiLessEqualSymbol)).apply((((env).lookupVariable(Symbols.SymbolA)).crossCons(((env).lookupVariable(Symbols.SymbolX)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null,globals);
        }
        /// <summary>
        /// Argument matcher for closure 4. There must be exactly two arguments, bound to SymbolX
        /// and SymbolY in that order. Any other count gives the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPairArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // Length counts the top-level elements, so one or three arguments fail this test.
            if (((exp).Length() == 2))             {
                        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.SymbolX,(exp.car)));
             exp = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp.cdr;
             cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.SymbolY,(exp.car)));
             exp = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp.cdr;
             return(cframe);
            }
             else {
             return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;};
        }
        /// <summary>
        /// Body of closure 4. RemoveVal is applied to SymbolX, and ToString is invoked on SymbolY
        /// through the_sexecuting with no arguments. ListStar combines the two, Segment wraps the
        /// result, and AppendSegment adds it to the end of Pairs, which is stored back. Each call
        /// therefore makes Pairs one element longer.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable UpdateRelationSet(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The new value is written to Pairs in whichever scope defines it, which during
            // RunMain's Maphash step is RunMain's definition.
            return((env).setVariable(Symbols.PairsSymbol, ((env).lookupVariable(Symbols.AppendSegmentSymbol)).apply(((env).lookupVariable(Symbols.PairsSymbol)).crossCons(((env).lookupVariable(Symbols.SegmentSymbol)).apply(((env).lookupVariable(Symbols.ListStarSymbol)).apply(((env).lookupVariable(Symbols.RemoveValSymbol)).apply(((env).lookupVariable(Symbols.SymbolX)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting((Symbols.ToStringSymbol),((env).lookupVariable(Symbols.SymbolY))).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals)));
        }
        /// <summary>
        /// Argument matcher for closure 2. It takes exactly one argument and binds it to KeySymbol.
        /// Nil, or two or more arguments, give the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // Same single-element test as ParseSingleArgument, but the argument is bound directly
            // without being unpacked.
            if ((!(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil == (exp)) && (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil == (exp.cdr))))             {
                        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.KeySymbol,(exp.car)));
             return(cframe);
            }
             else {
             return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;};
        }
        /// <summary>
        /// Body of closure 2. It applies GetHash to the SolvedTypesTable value and the bound key,
        /// with the table first.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable QueryWithPair(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return((env).lookupVariable(Symbols.GetHashSymbol)).apply((((env).lookupVariable(Symbols.SolvedTypesTableSymbol)).crossCons(((env).lookupVariable(Symbols.KeySymbol)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null,globals);
        }
        /// <summary>
        /// Argument matcher for closure 1. Exactly two arguments are bound to KeySymbol and
        /// ValSymbol, and the order of the call is the order of the binding.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTwoArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (((exp).Length() == 2))             {
                        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.KeySymbol,(exp.car)));
             exp = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp.cdr;
             cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.ValSymbol,(exp.car)));
             exp = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp.cdr;
             return(cframe);
            }
             else {
             return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;};
        }
        /// <summary>
        /// Body of closure 1. It applies PutHash with key, table, value, an order different from
        /// GetHash's table-then-key.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluatePairRelation(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return((env).lookupVariable(Symbols.PutHashSymbol)).apply((((env).lookupVariable(Symbols.KeySymbol)).crossCons(((env).lookupVariable(Symbols.SolvedTypesTableSymbol)).crossCons(((env).lookupVariable(Symbols.ValSymbol)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),null,globals);
        }
        /// <summary>
        /// Body of closure 0. It sets SolvedTypesTable to a new table from MakeHash, so it must run
        /// before closures 1, 2 and 3 use the table.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InitializeEnvironmentBase(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return((env).setVariable(Symbols.SolvedTypesTableSymbol, ((env).lookupVariable(Symbols.MakeHashSymbol)).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals)));
        }
        /// <summary>
        /// Target of GenericInternalFunction and GenericPromise callbacks. state is the object
        /// array given when the callback was built, and arg is the stream or frame passed in.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label,object[] state,Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label) {
                // Continues closure 5's match. arg is a frame holding SymbolA, and state holds the
                // remaining arguments, env and globals, as set in ProcessPairs.
                case 0:
                result = ParseSingleExpression((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                break;
                case 1:
                // Extends this closure's own environment with the frame at the head of arg and
                // puts the result in the shared static addjoinresult field before it is used.
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
                result = EvaluateLookupRelation(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
                case 2:
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
                result = UpdateRelation(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
                // Forces a deferred tail from InterleaveRest. The tail is computed under the same
                // catch handler as RunGuarded, and if more elements follow it is interleaved
                // again, so every later element stays guarded.
                case 3:
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable retval1 = null;
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable retval = null;
                try  {
                 // state[0] is the stream that InterleaveRest was given. Computing its tail may
                 // run more code, which is why it happens inside the try.
                 retval1 = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)state[0]).tail();
                }
                catch ( Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException c) {
                 retval = HandleUserThrow(c,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                }
                // retval is null only if nothing was thrown. In that case the tail is guarded in
                // turn through InterleaveRest.
                if ((retval) == null)                 retval = InterleaveRest(retval1,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                result = retval;
                break;
            }
            return result;
        }
        /// <summary>
        /// Chooses which switch branch apply runs. Values 0 to 6 are handled, and any other value
        /// leaves section and retval null.
        /// </summary>
        int closureid = 0;
        /// <summary>
        /// The environment goes to the base closure and is the env used by apply and call. The
        /// globals parameter is not stored.
        /// </summary>
        public InferenceClosure(int cid,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {
            closureid = cid;
        }
        /// <summary>
        /// Entry point for calling the closure. It matches args against the shape for closureid,
        /// and on a match it runs the body in this closure's environment extended with the matched
        /// frame. exp affects only closures 5 and 6: when it is CallXOperatorSymbol, every frame in
        /// the match stream is used through flatmap. Otherwise only the first frame is used.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable retval = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable section = null;
            // In each case section stays theEmptyStream when the arguments fail to match, and the
            // code after the switch handles that.
            switch (closureid) {
                // Closure 6 accumulates one pair's text into SymbolS through UpdateRelation. It is
                // used in PrepareRelations.
                case 6:
                section = ParseSingleArgument(args,env,globals);
                if ((Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream != (section)))                 if ((Symbols.CallXOperatorSymbol != (exp)))                 retval = UpdateRelation(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)section.getHead()),globals);
                 else                 retval = (section).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,2,new object[]{globals}));
                break;
                // Closure 5 is the sort comparison given to SegmentSort in RunMain.
                case 5:
                section = ProcessPairs(args,env,globals);
                if ((Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream != (section)))                 if ((Symbols.CallXOperatorSymbol != (exp)))                 retval = EvaluateLookupRelation(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)section.getHead()),globals);
                 else                 retval = (section).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,1,new object[]{globals}));
                break;
                // Closure 4 appends one key/value pair to Pairs. RunMain passes it to Maphash.
                case 4:
                section = BindPairArguments(args,env,globals);
                if ((Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream != (section)))                 retval = UpdateRelationSet(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)section.getHead()),globals);
                break;
                // Closure 3 is the main routine and accepts only an empty argument list.
                // PairFrame.nil is the empty frame, so RunMain runs in this closure's environment
                // with no new bindings.
                case 3:
                if ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil == (args))) {
                 section = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                 retval = RunMain(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)section.getHead()),globals);
                }
                 else                 section = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                break;
                // Closure 2 reads one key from the table.
                case 2:
                section = BindSingleArgument(args,env,globals);
                if ((Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream != (section)))                 retval = QueryWithPair(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)section.getHead()),globals);
                break;
                case 1:
                // Closure 1 stores one key/value pair in the table.
                section = BindTwoArguments(args,env,globals);
                if ((Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream != (section)))                 retval = EvaluatePairRelation(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)section.getHead()),globals);
                break;
                // Closure 0 takes no arguments and creates the table.
                case 0:
                if ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil == (args))) {
                 section = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                 retval = InitializeEnvironmentBase(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)section.getHead()),globals);
                }
                 else                 section = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                break;
            }
            // Decides the outcome when nothing matched. Under CallXOperatorSymbol the result is
            // the empty stream. A SymbolAtom exp is returned as the result. Any other exp raises
            // OutOfTheLanguageException.
            if ((Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream == (section)))             if ((Symbols.CallXOperatorSymbol == (exp)))             retval = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
             else             if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom))             retval = exp;
             else             throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            return retval;
        }
    }
}
