/*
 * Implements four procedures of the typer's runtime in one closure class, and the id given to the
 * constructor picks which one apply runs. The four are a test of a name against known names,
 * tables and predicates, a split of a dotted name at its first dot, a test against the module-name
 * list, and a call to the segment procedure. apply matches the argument list against a
 * one-argument pattern, adjoins the resulting frame to the closure environment, and runs the body.
 * Bodies chain later steps through flatmap with GenericInternalFunction or ifinternalfunction,
 * which re-enter this object through call (labels 0 to 8) or ifmethod (labels 37 to 40), carrying
 * the environment and globals along.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
namespace PHPTyper.Closures5 {
    [System.Serializable]
    public class HashProcedure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Runs a branch picked by an ifinternalfunction continuation. Labels 40 and 39 are the two
        /// outcomes of the empty-left-side test in NamePrefix, and 38 and 37 are those of the null
        /// test in AfterStdoleCheck. Any other label returns null.
        /// </summary>
        public override Flowable ifmethod(int label,Environment env,Globals globals) {
            Flowable result=null;
            switch(label) {
                case 39:
                    // Label 39 builds the argument list by appending the bound LeftSide segment to
                    // nil and applies the string procedure to it, so for "Foo.Bar" it gets the
                    // segment covering "Foo".
                    result = env.lookupVariable(TyperSymbols.StringSymbol).apply(env.lookupVariable(TyperSymbols.LeftSide)
                        .crossAppend(Compound.nil), null,globals);
                    break;
                case 40:
                    // Label 40 returns the complete name unchanged.
                    result = env.lookupVariable(TyperSymbols.CompleteName);
                    break;
                case 37:
                    {
                        // Label 37 asks whether the name with the CtlName constant appended is
                        // included in the alias table, then sends that answer through continuation
                        // 2 (AfterAliasCheck and the ActiveX checks after it). The final answer of
                        // that chain is handed to the eval procedure, with ExtSymboltableEnvStar
                        // as its second argument.
                        Flowable eval = env.lookupVariable(TyperSymbols.Eval);
                        Flowable included = env.lookupVariable(TyperSymbols.SegmentIncludesP).apply(
                            env.lookupVariable(TyperSymbols.StringAppend).apply(env.lookupVariable(TyperSymbols.NameSymbol)
                                .crossCons(((Sexp)AtomConstants.CtlName).crossCons(Compound.nil)), null,globals)
                            .crossCons(env.lookupVariable(TyperSymbols.AliasesActivexTable).crossCons(Compound.nil)), null,globals);
                        result = eval.apply(included.@flatmap(new GenericInternalFunction(this, 2, new object[] {
                            env,globals}))
                            .crossCons(env.lookupVariable(TyperSymbols.ExtSymboltableEnvStar).crossCons(Compound.nil)), null,globals);
                    }
                    break;
                case 38:
                    // Label 38 answers false outright, without reaching the alias table or the
                    // ActiveX predicates.
                    result = Globals.FALSE;
                    break;
            }
            return result;
        }
        /// <summary>
        /// Pattern for closure 3: it accepts exactly one argument but binds nothing, returning an
        /// empty frame. Zero arguments, or two or more, give the empty stream, which apply treats
        /// as a failed match.
        /// </summary>
        public Flowable MatchSingleArgument(Compound exp,Environment env,Globals globals) {
            Frame cframe=PairFrame.nil;
            if ((exp!=Compound.nil)&&(exp.cdr==Compound.nil)){
                return cframe;
            }else{
            return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Body of closure 3: calls the segment procedure with no arguments, so the matched
        /// argument is not passed on.
        /// </summary>
        public Flowable SegmentBody(Environment env,Globals globals) {
            return env.lookupVariable(TyperSymbols.SegmentSymbol).apply(Compound.nil, null,globals);
        }
        /// <summary>
        /// Pattern for closure 2: for a one-element list such as (x) it binds SSymbol to x, and any
        /// other length fails with the empty stream.
        /// </summary>
        public Flowable MatchSArgument(Compound exp,Environment env,Globals globals) {
            Frame cframe=PairFrame.nil;
            if ((exp!=Compound.nil)&&(exp.cdr==Compound.nil)){
                cframe = cframe.@addBinding(new Binding(TyperSymbols.SSymbol,
                    exp.car));
                return cframe;
            }else{
            return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Body of closure 2: returns whatever SegmentIncludesP says about the value of SSymbol and
        /// the list of module names.
        /// </summary>
        public Flowable ModuleListIncludesBody(Environment env,Globals globals) {
            return env.lookupVariable(TyperSymbols.SegmentIncludesP).apply(env.lookupVariable(TyperSymbols.SSymbol)
                .crossCons(env.lookupVariable(TyperSymbols.ListModuleNames).crossCons(Compound.nil)), null,globals);
        }
        /// <summary>
        /// Pattern for closure 1: binds CompleteName to the single argument, and other lengths
        /// fail.
        /// </summary>
        public Flowable MatchCompleteNameArgument(Compound exp,Environment env,Globals globals) {
            Frame cframe=PairFrame.nil;
            if ((exp!=Compound.nil)&&(exp.cdr==Compound.nil)){
                cframe = cframe.@addBinding(new Binding(TyperSymbols.CompleteName,
                    exp.car));
                return cframe;
            }else{
            return KStream.theEmptyStream;
            }
        }
        public Flowable NamePrefixBody(Environment env,Globals globals) {
            return NamePrefix(env,globals);
        }
        /// <summary>
        /// Splits the complete name at its first dot, and only a string head can match. On a match,
        /// the frame binding LeftSide and S1 is adjoined, and the EmptySegmentP test on LeftSide
        /// picks label 40 or 39 of ifmethod. With no dot, or a non-string head, the complete name
        /// comes back as it is, so "Foo" gives back "Foo".
        /// </summary>
        public Flowable NamePrefix(Environment env,Globals globals) {
            // Only the head of the looked-up value is matched, so a multi-valued stream
            // contributes its first element alone.
            Sexp clause=env.lookupVariable(TyperSymbols.CompleteName).getHead();
            Flowable binding=null;
            Frame cframe=PairFrame.nil;
            if ((binding=MatchDottedString(clause,cframe,env,globals))!=KStream.theEmptyStream){
                // Only the first frame of the match stream is adjoined, even when continuation 8
                // produced several.
                env = env.adjoin((Frame)(object)binding.getHead());
                return env.lookupVariable(TyperSymbols.EmptySegmentP).apply(env.lookupVariable(TyperSymbols.LeftSide)
                    .crossCons(Compound.nil), null,globals).flatmap(new ifinternalfunction(40,39,this,env,globals));
            }else{
                // No match leaves nothing new to bind, so an empty frame is adjoined before the
                // complete name is returned.
                binding = PairFrame.nil;
                env = env.adjoin((Frame)(object)binding.getHead());
                return env.lookupVariable(TyperSymbols.CompleteName);
            }
        }
        /// <summary>
        /// Converts a string atom to its list of characters for the character matcher, and any
        /// other expression fails with the empty stream.
        /// </summary>
        public Flowable MatchDottedString(Sexp exp,Frame cframe,Environment env,Globals globals) {
            if (exp is StringAtom){
                return MatchDottedChars(((StringAtom)exp).toCharList(),cframe,env,globals);
            }else{
            return KStream.theEmptyStream;
            }
        }
        public Flowable MatchDottedChars(Compound exp,Frame cframe,Environment env,Globals globals) {
            return MatchLeftSide(exp,exp,cframe,env,globals);
        }
        /// <summary>
        /// Matches the characters before the first dot as the LeftSide segment, then hands the dot
        /// and the rest to MatchDotAndRest. The segment starts at iseg and its end moves forward
        /// with each non-dot character, so for "ab.c" it ends up covering "ab". LeftSide is added
        /// to cframe, while the per-character checks run against current, the frame as it was
        /// before that binding.
        /// </summary>
        public Flowable MatchLeftSide(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) {
            Flowable frame2=null;
            Frame current=cframe;
            // The segment begins empty, with start and end both at the current position, so a name
            // such as ".c" leaves LeftSide empty.
            SegmentAtom seg=new SegmentAtom(iseg,exp);
            cframe = cframe.@addBinding(new Binding(TyperSymbols.LeftSide,
                seg));
            while (exp != Compound.nil){
                // A dot stops the loop, and it is still at the head of exp, so MatchDotAndRest can
                // consume it.
                if ((frame2=MatchNonDot(exp.car,current,env,globals))!=KStream.theEmptyStream){
                    exp = exp.cdr;
                    // With a single frame the loop goes on in place. Several frames are each
                    // resumed through continuation 8, which calls MatchLeftSide again from the
                    // remaining characters, with iseg still the start.
                    if (frame2.@isSingletonStream()){
                        current = (Frame)(object)frame2.getHead();
                    }else{
                        return frame2.@flatmap(new GenericInternalFunction(this, 8, new object[] {
                            exp,iseg,env,globals}));
                    }
                }else{
            return MatchDotAndRest(exp,cframe,env,globals);
                }
                // Moving the end after each advance keeps the segment covering every non-dot
                // character read so far.
                seg.setEnd(exp);
            }
            // Reached when the characters run out with no dot. exp is nil here, so MatchDotAndRest
            // returns the empty stream and the whole match fails.
            return MatchDotAndRest(exp,cframe,env,globals);
        }
        /// <summary>
        /// Inverts MatchDot: a dot character gives the empty stream, and any other character gives
        /// the frame back unchanged.
        /// </summary>
        public Flowable MatchNonDot(Sexp exp,Frame cframe,Environment env,Globals globals) {
            if (MatchDot(exp,cframe,env,globals)!=KStream.theEmptyStream){
                return KStream.theEmptyStream;
            }else{
            return cframe;
            }
        }
        /// <summary>
        /// Requires a dot at the head of exp and skips it, so for the remaining characters ".c" the
        /// rest bound next is "c".
        /// </summary>
        public Flowable MatchDotAndRest(Compound exp,Frame cframe,Environment env,Globals globals) {
            if (exp != Compound.nil && exp.car.@equalp((Sexp)AtomConstants.DotChar))
            {
                exp = exp.cdr;
            }else{
            return KStream.theEmptyStream;
            }
            return BindRest(exp,exp,cframe,env,globals);
        }
        public Flowable BindRest(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) {
            // Binds S1 to a segment from exp to the end of the list, so S1 covers everything after
            // the first dot, later dots included. For example, "a.b.c" gives S1 "b.c".
            return cframe = cframe.@addBinding(new Binding(TyperSymbols.S1Symbol, new SegmentAtom(exp,Compound.nil)));
        }
        /// <summary>
        /// Succeeds with the frame when exp is equalp to the dot character, and fails with the
        /// empty stream otherwise.
        /// </summary>
        public Flowable MatchDot(Sexp exp,Frame cframe,Environment env,Globals globals) {
            if (!exp.@equalp((Sexp)AtomConstants.DotChar)){
                return KStream.theEmptyStream;
            }else{
            return cframe;
            }
        }
        /// <summary>
        /// Pattern for closure 0: binds NameSymbol to the single argument.
        /// </summary>
        public Flowable MatchNameArgument(Compound exp,Environment env,Globals globals) {
            Frame cframe=PairFrame.nil;
            if ((exp!=Compound.nil)&&(exp.cdr==Compound.nil)){
                cframe = cframe.@addBinding(new Binding(TyperSymbols.NameSymbol,
                    exp.car));
                return cframe;
            }else{
            return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Body of closure 0: starts a chain of tests on the name, and each continuation runs the
        /// next test only when the previous answer is false. The order is VbRunName, VbaName,
        /// VbName, StdoleName, then a null test, with the alias table and two ActiveX predicates
        /// reached through ifmethod label 37. The first non-false answer is returned as it is.
        /// </summary>
        public Flowable IsActivexNameBody(Environment env,Globals globals) {
            Flowable seg=env.lookupVariable(TyperSymbols.EqualP).apply(env.lookupVariable(TyperSymbols.NameSymbol)
                .crossCons(((Sexp)AtomConstants.VbRunName).crossCons(Compound.nil)), null,globals);
            return seg.@flatmap(new GenericInternalFunction(this, 7, new object[] {
                env,globals}));
        }
        /// <summary>
        /// Continuation 7 handles the VbRunName answer. Like every After step, it rejects a
        /// symbolic answer, because the chain needs a constant to choose a branch.
        /// </summary>
        public Flowable AfterVbRunCheck(Sexp arg,Environment env,Globals globals) {
            if (arg.@symbolicP()){
                throw new UnknownErrorException("Condition not reducible to constant");
            }
            // Only the exact Globals.FALSE object counts as false, so any other value is a true
            // answer and ends the chain.
            if (arg==Globals.FALSE){
                Flowable seg=env.lookupVariable(TyperSymbols.EqualP).apply(env.lookupVariable(TyperSymbols.NameSymbol)
                    .crossCons(((Sexp)AtomConstants.VbaName).crossCons(Compound.nil)), null,globals);
                return seg.@flatmap(new GenericInternalFunction(this, 6, new object[] {
                    env,globals}));
            }else{
            return arg;
            }
        }
        /// <summary>
        /// Continuation 6: after the VbaName comparison, VbName is tried next.
        /// </summary>
        public Flowable AfterVbaCheck(Sexp arg,Environment env,Globals globals) {
            if (arg.@symbolicP()){
                throw new UnknownErrorException("Condition not reducible to constant");
            }
            if (arg==Globals.FALSE){
                Flowable seg=env.lookupVariable(TyperSymbols.EqualP).apply(env.lookupVariable(TyperSymbols.NameSymbol)
                    .crossCons(((Sexp)AtomConstants.VbName).crossCons(Compound.nil)), null,globals);
                return seg.@flatmap(new GenericInternalFunction(this, 5, new object[] {
                    env,globals}));
            }else{
            return arg;
            }
        }
        /// <summary>
        /// Continuation 5: after the VbName comparison, StdoleName is tried next.
        /// </summary>
        public Flowable AfterVbCheck(Sexp arg,Environment env,Globals globals) {
            if (arg.@symbolicP()){
                throw new UnknownErrorException("Condition not reducible to constant");
            }
            if (arg==Globals.FALSE){
                Flowable seg=env.lookupVariable(TyperSymbols.EqualP).apply(env.lookupVariable(TyperSymbols.NameSymbol)
                    .crossCons(((Sexp)AtomConstants.StdoleName).crossCons(Compound.nil)), null,globals);
                return seg.@flatmap(new GenericInternalFunction(this, 4, new object[] {
                    env,globals}));
            }else{
            return arg;
            }
        }
        /// <summary>
        /// Continuation 4: after the StdoleName comparison, it branches on whether the name is
        /// null, then passes the branch result to continuation 3.
        /// </summary>
        public Flowable AfterStdoleCheck(Sexp arg,Environment env,Globals globals) {
            if (arg.@symbolicP()){
                throw new UnknownErrorException("Condition not reducible to constant");
            }
            if (arg==Globals.FALSE){
                Flowable seg=env.lookupVariable(TyperSymbols.NullP).apply(env.lookupVariable(TyperSymbols.NameSymbol)
                    .crossCons(Compound.nil), null,globals).flatmap(new ifinternalfunction(38,37,this,env,globals));
                return seg.@flatmap(new GenericInternalFunction(this, 3, new object[] {
                    env,globals}));
            }else{
            return arg;
            }
        }
        /// <summary>
        /// Continuation 2 is reached from ifmethod label 37 with the alias-table answer, and on
        /// false it asks TyperIsActivexP.
        /// </summary>
        public Flowable AfterAliasCheck(Sexp arg,Environment env,Globals globals) {
            if (arg.@symbolicP()){
                throw new UnknownErrorException("Condition not reducible to constant");
            }
            if (arg==Globals.FALSE){
                Flowable seg=env.lookupVariable(TyperSymbols.TyperIsActivexP).apply(env.lookupVariable(TyperSymbols.NameSymbol)
                    .crossCons(Compound.nil), null,globals);
                return seg.@flatmap(new GenericInternalFunction(this, 1, new object[] {
                    env,globals}));
            }else{
            return arg;
            }
        }
        /// <summary>
        /// Continuation 1: on false it asks IsLibraryActivexP, the last predicate in the chain.
        /// </summary>
        public Flowable AfterTyperActivexCheck(Sexp arg,Environment env,Globals globals) {
            if (arg.@symbolicP()){
                throw new UnknownErrorException("Condition not reducible to constant");
            }
            if (arg==Globals.FALSE){
                Flowable seg=env.lookupVariable(TyperSymbols.IsLibraryActivexP).apply(env.lookupVariable(TyperSymbols.NameSymbol)
                    .crossCons(Compound.nil), null,globals);
                return seg.@flatmap(new GenericInternalFunction(this, 0, new object[] {
                    env,globals}));
            }else{
            return arg;
            }
        }
        /// <summary>
        /// Continuation 0 closes the chain by returning the library answer, so false stays false
        /// and any other constant passes through.
        /// </summary>
        public Flowable AfterLibraryActivexCheck(Sexp arg,Environment env,Globals globals) {
            if (arg.@symbolicP()){
                throw new UnknownErrorException("Condition not reducible to constant");
            }
            if (arg==Globals.FALSE){
                return Globals.FALSE;
            }else{
            return arg;
            }
        }
        /// <summary>
        /// Continuation 3 returns the result of the null branch unchanged, unless that result is
        /// symbolic.
        /// </summary>
        public Flowable AfterNullCheck(Sexp arg,Environment env,Globals globals) {
            if (arg.@symbolicP()){
                throw new UnknownErrorException("Condition not reducible to constant");
            }
            if (arg==Globals.FALSE){
                return Globals.FALSE;
            }else{
            return arg;
            }
        }
        /// <summary>
        /// Resumes a step named by a GenericInternalFunction label. Labels 0 to 7 expect state as
        /// [environment, globals]. Label 8 expects [remaining characters, segment start,
        /// environment, globals] and treats arg as the frame to continue with. An unknown label
        /// returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label,object[] state,Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable c=null;
            switch (label)
            {
                case 0:
                    c = AfterLibraryActivexCheck(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
                    break;
                case 1:
                    c = AfterTyperActivexCheck(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
                    break;
                case 2:
                    c = AfterAliasCheck(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
                    break;
                case 3:
                    c = AfterNullCheck(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
                    break;
                case 4:
                    c = AfterStdoleCheck(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
                    break;
                case 5:
                    c = AfterVbCheck(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
                    break;
                case 6:
                    c = AfterVbaCheck(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
                    break;
                case 7:
                    c = AfterVbRunCheck(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
                    break;
                case 8:
                    c = MatchLeftSide((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                    break;
            }
            return c;
        }
        /// <summary>
        /// Picks the procedure apply runs: 0 is the name test, 1 the name prefix, 2 the module-list
        /// test and 3 the segment call.
        /// </summary>
        private int closureid=0;
        public HashProcedure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {
            closureid = cid;
        }
        /// <summary>
        /// Runs the procedure picked by closureid, adjoining the pattern's frame to the closure
        /// environment before the body runs. For an id outside 0 to 3, match stays null, and null
        /// is returned.
        /// </summary>
        override public Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable r = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable match=null;
            switch(closureid) {
                case 3:
                    match = MatchSingleArgument(args,env,globals);
                    if (match!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        r = SegmentBody(env.adjoin((Frame)(object)match.getHead()),globals);
                    }
                    break;
                case 2:
                    match = MatchSArgument(args,env,globals);
                    if (match!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        r = ModuleListIncludesBody(env.adjoin((Frame)(object)match.getHead()),globals);
                    }
                    break;
                case 1:
                    match = MatchCompleteNameArgument(args,env,globals);
                    if (match!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        r = NamePrefixBody(env.adjoin((Frame)(object)match.getHead()),globals);
                    }
                    break;
                case 0:
                    match = MatchNameArgument(args,env,globals);
                    if (match!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        r = IsActivexNameBody(env.adjoin((Frame)(object)match.getHead()),globals);
                    }
                    break;
            }
            // A failed match is settled by exp. The CallXOperator object itself gives the empty
            // stream, a symbol is returned as the result, and anything else raises
            // OutOfTheLanguageException.
            if (match==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                if ((object)exp==(object)TyperSymbols.CallXOperator)
                {
                    r = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }else{
                if (exp is SymbolAtom)
                {
                    r=exp;
                }else{
    throw new OutOfTheLanguageException(exp);
                }
            }
        }
            return r;
        }
    }
}
