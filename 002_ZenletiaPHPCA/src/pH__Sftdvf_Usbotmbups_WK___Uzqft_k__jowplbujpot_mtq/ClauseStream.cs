/*
 * Implements a closure object for an S-expression evaluator, whose apply method picks one of four
 * behaviours by the closure id fixed at construction. It matches the argument list into a binding
 * frame and runs the body in env extended by that frame. Ids 0 and 2 take no arguments and read
 * either a lazily computed type keyword or the stored TSelf value, id 1 takes one argument and
 * stores it as TSelf, and id 3 takes one argument of Scope type and computes a type. That
 * computation runs through ResolveIdType, which pattern-matches the head of the ConstantName value
 * against a plain string atom or a CharValue form wrapping a string, and then one of two builders.
 * Conditionals and stream continuations are integer labels that the runtime calls back through
 * ifmethod and call, so those labels must stay in step with the switch cases.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq {
    [System.Serializable]
    public class ClauseStream : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Receives the branch labels registered with ifinternalfunction in ComputeType (1121,
        /// 1122) and GetTypeKeyword (1119, 1120), and evaluates the chosen branch in the env
        /// captured at registration. An unknown label returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnValue = null;
            switch (label) {
            case 1121:
                // One of the two branches ComputeType registers around the IsEmptySegment test on
                // Rest: Rest is wrapped in a one-element list with crossCons onto nil and passed
                // to SegmentFirst, and the result becomes InitialValue.
                returnValue = env.lookupVariable(SymbolConstants.SegmentFirst).apply(env.lookupVariable(SymbolConstants.Rest).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);
                break;
            case 1122:
                // The other branch of that test: InitialValue becomes the shared empty-string
                // marker instead of a value derived from Rest.
                returnValue = Markers.EmptyString;
                break;
            case 1119:
                // Branch of the IsNull test in GetTypeKeyword that returns the TypeKeyword value
                // already stored, with no recomputation.
                returnValue = env.lookupVariable(SymbolConstants.TypeKeyword);
                break;
            case 1120:
                // The other branch of that test: calls CalcType with no arguments, stores the
                // result in TypeKeyword through setVariable and returns what setVariable returns.
                returnValue = env.setVariable(SymbolConstants.TypeKeyword,env.lookupVariable(SymbolConstants.CalcType).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals));
                break;
            }
            return returnValue;
        }
        
        /// <summary>
        /// Accepts an argument list of exactly one element whose value passes the Scope type check,
        /// and returns a new frame binding Sco to it. For example, (s) with s a Scope gives a frame
        /// {Sco: s}, while nil, (a b) or a single non-Scope argument give theEmptyStream, which
        /// apply treats as a failed match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchScopeArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame newframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // The identity tests on nil check length without walking the list: a non-nil list with
            // a nil cdr has exactly one element.
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(SymbolConstants.Scope,exp.car,env,globals))
                newframe = newframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.Sco,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return newframe;
            }
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Body of closure id 3, run where Sco is bound. It defines InitialValue from Rest, then
        /// ValType by passing InitialValue and Sco to ToTypeStar, then IdType from ResolveIdType,
        /// then sends Joint to IdType with ValType, and finally stores the BooleanMarker result
        /// into MyType. Each step is forced with forceAllSolutions so its lazy stream runs at once,
        /// and each later step looks up a variable that an earlier step defines, so the order
        /// matters.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ComputeType(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolConstants.InitialValue,((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(SymbolConstants.IsEmptySegment).apply(env.lookupVariable(SymbolConstants.Rest).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1122,1121,this,env,globals))))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolConstants.ValType,((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(SymbolConstants.ToTypeStar).apply(env.lookupVariable(SymbolConstants.InitialValue).crossCons(env.lookupVariable(SymbolConstants.Sco).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals)))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolConstants.IdType,((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)this.ResolveIdType(env,globals)))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolConstants.Joint,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(SymbolConstants.IdType))).apply(env.lookupVariable(SymbolConstants.ValType).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals)).forceAllSolutions();
            // What goes back to apply is the result of setVariable on MyType, not ValType or
            // IdType; BooleanMarker is called with no arguments.
            return env.setVariable(SymbolConstants.MyType,((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(SymbolConstants.BooleanMarker).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals)));
        }
        
        /// <summary>
        /// Takes the head of the ConstantName value and tries two patterns in order, keeping only
        /// the first frame each match produces. The first is a bare string atom, which binds Name
        /// to the atom and S to a segment over its characters. The second is a CharValue form with
        /// exactly one string argument, which binds the same two names. A match extends env with
        /// the frame and hands off to the matching builder. If neither pattern matches, the id type
        /// is the result of calling EmptyMarker with no arguments.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveIdType(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp = env.lookupVariable(SymbolConstants.ConstantName).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable solutions = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // The assignment inside the condition keeps the match stream in solutions so its first
            // frame can be adjoined below; theEmptyStream is the only failure value tested.
            if((object)(solutions = MatchStringName(exp,cframe,env,globals)) != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)solutions.getHead());
                return this.BuildStringIdType(env,globals);
            }
            else if((object)(solutions = MatchCharValueName(exp,cframe,env,globals)) != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)solutions.getHead());
                return this.BuildCharValueIdType(env,globals);
            }
            else {
                // The fallback adjoins the head of the empty frame, mirroring the matched
                // branches, while no pattern variables are bound here.
                solutions = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)solutions.getHead());
                return env.lookupVariable(SymbolConstants.EmptyMarker).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals);
            }
        }
        
        /// <summary>
        /// Builds the id type when the constant name was a CharValue form. K is defined as IdMarker
        /// applied to Name. K is then sent SetContextClassification with the ConstantName symbol
        /// itself as argument, not its looked-up value. The result is ToTypeStar applied to K and
        /// Sco.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildCharValueIdType(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolConstants.K,((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(SymbolConstants.IdMarker).apply(env.lookupVariable(SymbolConstants.Name).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals)))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolConstants.SetContextClassification,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(SymbolConstants.K))).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolConstants.ConstantName).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals)).forceAllSolutions();
            // Sco is found through the environment chain, from the frame adjoined in apply for
            // closure id 3.
            return env.lookupVariable(SymbolConstants.ToTypeStar).apply(env.lookupVariable(SymbolConstants.K).crossCons(env.lookupVariable(SymbolConstants.Sco).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
        }
        
        /// <summary>
        /// A null from wfeFunctorCheckExpression counts as no match; otherwise the cdr of the
        /// returned compound is treated as the argument list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCharValueName(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if((object)(exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolConstants.CharValue)) != null) return MatchCharValueArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCharValueArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Same one-element length check as MatchScopeArgs. For (CharValue "x"), the list ("x")
            // passes and "x" is matched as a string, while extra or missing arguments give
            // theEmptyStream.
            if((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return MatchCharValueString(exp.car,cframe,env,globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Matches the atom into a stream of frames, then flatmaps each frame through
        /// GenericInternalFunction label 1, which call routes to BindCharValueName with the
        /// captured exp, env and globals. The order of the state array must match the indices call
        /// reads.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCharValueString(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable temp712 = null;
            temp712 = this.MatchCharValueAtom(exp,cframe,env,globals);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable temp713 = temp712;
            // exp here is the inner string atom, so Name ends up bound to that atom, not to the
            // whole CharValue form.
            Zenletia.Kablok.Runtime.utils.GenericInternalFunction temp714 = new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,1,new object[]{exp,env,globals});
            return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)temp713).flatmap(temp714);
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindCharValueName(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Adds Name to the frame produced by the segment match, so the frame passed on holds
            // both S and Name.
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.Name,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp));
            return cframe;
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCharValueAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Only string atoms are accepted; their characters are turned into a compound list for
            // segment binding.
            if((object)exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom) return MatchCharValueChars(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(),cframe,env,globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCharValueChars(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The same list is passed for both list parameters, so the whole character list
            // becomes one segment.
            return BindCharValueSegment(exp,exp,cframe,env,globals);
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindCharValueSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Binds S to a SegmentAtom running from the first character to the end (nil), for
            // example all three characters of "abc". This step always returns a frame, so any
            // string atom reaching it matches.
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.S,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Builds the id type for a plain string constant name, with the same steps as
        /// BuildCharValueIdType. Each defineVariable and message send is forced at once, so K
        /// exists before SetContextClassification and ToTypeStar read it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildStringIdType(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolConstants.K,((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(SymbolConstants.IdMarker).apply(env.lookupVariable(SymbolConstants.Name).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals)))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolConstants.SetContextClassification,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(SymbolConstants.K))).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolConstants.ConstantName).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals)).forceAllSolutions();
            return env.lookupVariable(SymbolConstants.ToTypeStar).apply(env.lookupVariable(SymbolConstants.K).crossCons(env.lookupVariable(SymbolConstants.Sco).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
        }
        
        /// <summary>
        /// Any string atom succeeds here, so this first pattern in ResolveIdType takes plain
        /// strings before the CharValue form is tried. Label 0 routes each frame to BindStringName.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringName(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable temp715 = null;
            temp715 = this.MatchStringAtom(exp,cframe,env,globals);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable temp716 = temp715;
            Zenletia.Kablok.Runtime.utils.GenericInternalFunction temp717 = new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,0,new object[]{exp,env,globals});
            return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)temp716).flatmap(temp717);
        }
        
        /// <summary>
        /// Binds Name to the whole string atom, next to the S segment already in the frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindStringName(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.Name,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp));
            return cframe;
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // A head that is not a string atom, such as a CharValue compound, yields
            // theEmptyStream, so ResolveIdType moves on to the next pattern.
            if((object)exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom) return MatchStringChars(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(),cframe,env,globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringChars(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return BindStringSegment(exp,exp,cframe,env,globals);
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindStringSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Same segment binding as on the CharValue path: S covers the entire character list.
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.S,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Body of closure id 2: returns the current TSelf value unchanged.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable GetSelf(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(SymbolConstants.TSelf);
        }
        
        /// <summary>
        /// Accepts exactly one argument of any kind and binds it to Me. Unlike MatchScopeArgs,
        /// there is no type check, so (x) gives {Me: x}, while nil or (x y) give theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSelfArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame newframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                newframe = newframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.Me,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                return newframe; 
            }
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Body of closure id 1: copies the argument bound as Me into TSelf and returns the result
        /// of setVariable.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SetSelf(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.setVariable(SymbolConstants.TSelf,env.lookupVariable(SymbolConstants.Me));
        }
        
        /// <summary>
        /// Body of closure id 0: tests TypeKeyword with IsNull and flatmaps the result through
        /// ifinternalfunction. Its labels 1120 and 1119 come back through ifmethod, which either
        /// computes and stores the keyword or returns the stored one.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable GetTypeKeyword(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(SymbolConstants.IsNull).apply(env.lookupVariable(SymbolConstants.TypeKeyword).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1120,1119,this,env,globals)));
        }
        
        /// <summary>
        /// Continuation entry for GenericInternalFunction. Label 0 comes from MatchStringName and
        /// label 1 from MatchCharValueName. state holds exp, env and globals at indices 0 to 2, and
        /// arg is one frame from the flatmapped match stream. Any other label returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnValue = null;
            switch (label) {
            case 0:
                returnValue = BindStringName((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                break;
            case 1:
                returnValue = BindCharValueName((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                break;
            }
            return returnValue;
        }
        
        /// <summary>
        /// Selects which of the four bodies apply runs; it is set once by the constructor and read
        /// only in the switch in apply.
        /// </summary>
        private int closureid=0;
        
        /// <summary>
        /// The environment goes to the base closure, where it becomes the env that apply extends;
        /// globals is not stored.
        /// </summary>
        public ClauseStream(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals): base(env) {
            this.closureid = cid;
        }
        /// <summary>
        /// Matches args against the formal pattern for this closure id, extends env with the first
        /// matched frame and runs the body. Ids 0 and 2 need an empty list, id 1 exactly one
        /// argument, and id 3 exactly one Scope argument. A failed match leaves formals as
        /// theEmptyStream and is handled after the switch. An id outside 0 to 3 leaves both formals
        /// and the result null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnValue = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable formals = null;
            switch(closureid) {
            case 3:
                formals = MatchScopeArgs(args,env,globals);
                if((object)formals != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                returnValue = ComputeType(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)formals.getHead()),globals);
                break;
            case 2:
                // The arity check is an identity test against nil, so any non-empty list fails.
                if((object)args == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                formals = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                returnValue = GetSelf(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)formals.getHead()),globals);
                }
                else
                formals = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                break;
            case 1:
                formals = MatchSelfArgs(args,env,globals);
                if((object)formals != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                returnValue = SetSelf(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)formals.getHead()),globals);
                break;
            case 0:
                if((object)args == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                formals = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                returnValue = GetTypeKeyword(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)formals.getHead()),globals);
                }
                else
                formals = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                break;
            }
            // On a failed match the result depends on exp. The CallXOperator symbol turns the
            // failure into theEmptyStream, any other symbol atom is returned as the value itself,
            // and anything else raises OutOfTheLanguageException. For example, closure id 2 called
            // with (a) and exp a symbol other than CallXOperator yields that symbol.
            if((object)formals == (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                if((object)exp == (object)SymbolConstants.CallXOperator)
                returnValue = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else
                if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
                returnValue = exp;
                else
                throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
}
                return returnValue;
        }
    }
}
