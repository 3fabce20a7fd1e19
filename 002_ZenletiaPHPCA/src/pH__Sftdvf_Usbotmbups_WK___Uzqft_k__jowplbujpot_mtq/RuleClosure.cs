/*
 * Implements a rule closure whose integer id, fixed at construction, picks one of four behaviours
 * when the closure is applied: id 0 returns the type keyword, computing and storing it on demand;
 * id 1 stores its single argument as the self value; id 2 returns that self value; id 3 takes one
 * scope argument and derives a value type and an identifier type from it. Arguments are matched
 * into frames, and the first frame is adjoined to the captured environment before the body runs.
 * The identifier type is resolved by trying a string-name pattern and then a char-functor pattern
 * against the head of the constant id. Each pattern binds Name through a callback that re-enters
 * call. When arguments do not match, apply falls back on its exp argument.
 */
using Object = System.Object;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.reader;



namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq
{

    [System.Serializable]
    public class RuleClosure : ClosureAtom
    {
        /// <summary>
        /// Selects the branch in apply; only ids 0 through 3 have cases.
        /// </summary>
        private int closureid = 0;

        public RuleClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Target of the ifinternalfunction built in GetTypeKeyword, which is given the labels 1106
        /// and 1105: 1105 returns the current type keyword, while 1106 applies CalcType to no
        /// arguments and stores its result as the type keyword.
        /// </summary>
        public override Flowable ifmethod(int label,Environment env,Globals globals)
        {
            Flowable result = null;
            switch(label) {
            case 1105:
             result = env.lookupVariable(SymbolConstants.TypeKeyword);
             break;
            case 1106:
             result = env.setVariable(SymbolConstants.TypeKeyword,env.lookupVariable(SymbolConstants.CalcType).apply((Compound)Compound.nil, (Flowable)null, globals));
             break;

            }
            return result;
        }

        /// <summary>
        /// Succeeds only for exactly one argument that AMHelper.isType accepts as a Scope,
        /// returning a frame that binds Sco to it. Zero arguments, two or more arguments, or a
        /// non-scope argument give the empty stream; for example (s) with s a scope yields a frame
        /// binding Sco to s.
        /// </summary>
        public Flowable MatchScopeArgs(Compound exp,Environment env,Globals globals)
        {
            Frame bframe=PairFrame.nil;
            if(exp != Compound.nil && (exp.cdr == Compound.nil)){
                if(AMHelper.isType(SymbolConstants.Scope,exp.car,env,globals)){
                    bframe=bframe.addBinding(new Binding(SymbolConstants.Sco,(Flowable)exp.car));
                }else{
                    return KStream.theEmptyStream;
                }
                return bframe;
            }else{
                return KStream.theEmptyStream;
            }
        }

        /// <summary>
        /// Runs with Sco bound by MatchScopeArgs. Defines ValType as ToTypeStar applied to
        /// (InitialValue Sco), then IdType from ResolveIdType, forcing each result before the next
        /// step looks the variable up. It then calls Joint on IdType with ValType and finally sets
        /// MyType to ValType. ResolveIdType and the Build methods read Sco as well, so they must
        /// run in this adjoined environment.
        /// </summary>
        public Flowable ApplyScope(Environment env,Globals globals)
        {
            ((Sexp)env.defineVariable(SymbolConstants.ValType,env.lookupVariable(SymbolConstants.ToTypeStar).apply(env.lookupVariable(SymbolConstants.InitialValue).crossCons(env.lookupVariable(SymbolConstants.Sco).crossCons((Flowable)Compound.nil)),(Flowable)null,globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(SymbolConstants.IdType,this.ResolveIdType(env,globals))).forceAllSolutions();
            MUtils.the_sexecuting(SymbolConstants.Joint,env.lookupVariable(SymbolConstants.IdType)).apply(env.lookupVariable(SymbolConstants.ValType).crossCons((Flowable)Compound.nil),(Flowable)null,globals).forceAllSolutions();
            return env.setVariable(SymbolConstants.MyType,env.lookupVariable(SymbolConstants.ValType));
        }

        /// <summary>
        /// Tries two patterns on the head of ConstantId in order and stops at the first that yields
        /// a frame. The string pattern comes first, so the char-functor branch is reached only when
        /// the head is not a string atom. With no match it returns EmptyMarker applied to no
        /// arguments.
        /// </summary>
        public Flowable ResolveIdType(Environment env,Globals globals)
        {
            Sexp pivot=env.lookupVariable(SymbolConstants.ConstantId).getHead();
            Flowable cutValue;
            Frame cframe=PairFrame.nil;
            if((cutValue=MatchStringName(pivot,cframe,env,globals))!=KStream.theEmptyStream){
                // Only the first frame of the match stream is used; it carries S and Name, which
                // BuildStringIdType reads.
                env=env.adjoin((Frame)cutValue.getHead());
                return BuildStringIdType(env,globals);
            }else
            if((cutValue=MatchCharFunctor(pivot,cframe,env,globals))!=KStream.theEmptyStream){
                env=env.adjoin((Frame)cutValue.getHead());
                return BuildCharIdType(env,globals);
            }else{
                cutValue=PairFrame.nil;
                env=env.adjoin((Frame)cutValue.getHead());
                return env.lookupVariable(SymbolConstants.EmptyMarker).apply((Compound)Compound.nil,(Flowable)null,globals);
            }
        }

        /// <summary>
        /// Same steps as BuildStringIdType, reached from the char-functor branch, with Name bound
        /// to the functor's single string argument.
        /// </summary>
        public Flowable BuildCharIdType(Environment env,Globals globals)
        {
            ((Sexp)env.defineVariable(SymbolConstants.K,env.lookupVariable(SymbolConstants.IdMarker).apply(env.lookupVariable(SymbolConstants.Name).crossCons((Flowable)Compound.nil),(Flowable)null,globals))).forceAllSolutions();
            MUtils.the_sexecuting(SymbolConstants.SetContextClassification,env.lookupVariable(SymbolConstants.K)).apply(((Sexp)SymbolConstants.ConstantName).crossCons((Flowable)Compound.nil),(Flowable)null,globals).forceAllSolutions();
            return env.lookupVariable(SymbolConstants.ToTypeStar).apply(env.lookupVariable(SymbolConstants.K).crossCons(env.lookupVariable(SymbolConstants.Sco).crossCons((Flowable)Compound.nil)),(Flowable)null,globals);
        }

        public Flowable MatchCharFunctor(Sexp exp,Frame cframe,Environment env,Globals globals)
        {
            // wfeFunctorCheckExpression gives null when exp is not a CharValue form; otherwise the
            // cdr of its result is the argument list passed on.
            if((exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)SymbolConstants.CharValue))!=null)return MatchCharArgs(((Compound)exp).cdr,cframe,env,globals);
            else return KStream.theEmptyStream;
        }

        public Flowable MatchCharArgs(Compound exp,Frame cframe,Environment env,Globals globals)
        {
            // Accepts exactly one argument; an empty or longer list gives the empty stream.
            if(exp != Compound.nil && (exp.cdr == Compound.nil))return MatchCharName(exp.car,cframe,env,globals);
            else return KStream.theEmptyStream;
        }

        public Flowable MatchCharName(Sexp exp,Frame cframe,Environment env,Globals globals)
        {
            Flowable value = null;
            value=MatchCharAtom(exp,cframe,env,globals);
            // Label 1 routes each frame from MatchCharAtom back through call to BindCharName,
            // which adds Name bound to exp, the whole string atom rather than its char list.
            return value.flatmap((InternalFunction) new GenericInternalFunction( this, 1, new Object[]{exp, env, globals}));
        }

        public Flowable BindCharName(Sexp exp,Frame cframe,Environment env,Globals globals)
        {
            cframe=cframe.addBinding(new Binding(SymbolConstants.Name,(Flowable)exp));
            return cframe;
        }

        public Flowable MatchCharAtom(Sexp exp,Frame cframe,Environment env,Globals globals)
        {
            // Only string atoms match; their characters become a list for the segment binding.
            if(exp is StringAtom)return MatchCharChars(((StringAtom)exp).toCharList(),cframe,env,globals);
            else return KStream.theEmptyStream;
        }

        public Flowable MatchCharChars(Compound exp,Frame cframe,Environment env,Globals globals)
        {
            return BindCharSegment(exp,exp,cframe,env,globals);
        }

        public Flowable BindCharSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		{
			// Binds S to a segment covering the entire char list, from its start up to nil.
			return cframe = cframe.addBinding(new Binding(SymbolConstants.S, new SegmentAtom(exp, Compound.nil)));
		}

        /// <summary>
        /// Builds the identifier type from Name: K is IdMarker applied to Name, K's context
        /// classification is set to ConstantName through SetContextClassification, and the result
        /// is ToTypeStar applied to (K Sco).
        /// </summary>
        public Flowable BuildStringIdType(Environment env,Globals globals)
        {
            ((Sexp)env.defineVariable(SymbolConstants.K,env.lookupVariable(SymbolConstants.IdMarker).apply(env.lookupVariable(SymbolConstants.Name).crossCons((Flowable)Compound.nil),(Flowable)null,globals))).forceAllSolutions();
            MUtils.the_sexecuting(SymbolConstants.SetContextClassification,env.lookupVariable(SymbolConstants.K)).apply(((Sexp)SymbolConstants.ConstantName).crossCons((Flowable)Compound.nil),(Flowable)null,globals).forceAllSolutions();
            return env.lookupVariable(SymbolConstants.ToTypeStar).apply(env.lookupVariable(SymbolConstants.K).crossCons(env.lookupVariable(SymbolConstants.Sco).crossCons((Flowable)Compound.nil)),(Flowable)null,globals);
        }

        public Flowable MatchStringName(Sexp exp,Frame cframe,Environment env,Globals globals)
        {
            Flowable value = null;
            value=MatchStringAtom(exp,cframe,env,globals);
            // Label 0 makes call invoke BindStringName on each frame the atom match produces;
            // state holds exp, env and globals in the order call unpacks them.
            return value.flatmap((InternalFunction) new GenericInternalFunction( this, 0, new Object[]{exp, env, globals}));
        }

        public Flowable BindStringName(Sexp exp,Frame cframe,Environment env,Globals globals)
        {
            cframe=cframe.addBinding(new Binding(SymbolConstants.Name,(Flowable)exp));
            return cframe;
        }

        public Flowable MatchStringAtom(Sexp exp,Frame cframe,Environment env,Globals globals)
        {
            if(exp is StringAtom)return MatchStringChars(((StringAtom)exp).toCharList(),cframe,env,globals);
            else return KStream.theEmptyStream;
        }

        public Flowable MatchStringChars(Compound exp,Frame cframe,Environment env,Globals globals)
        {
            return BindStringSegment(exp,exp,cframe,env,globals);
        }

        public Flowable BindStringSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(SymbolConstants.S, new SegmentAtom(exp, Compound.nil)));
		}

        /// <summary>
        /// Body for id 2: returns whatever TSelf holds, such as the value last stored by SetSelf.
        /// </summary>
        public Flowable GetSelf(Environment env,Globals globals)
        {
            return env.lookupVariable(SymbolConstants.TSelf);
        }

        /// <summary>
        /// Any single argument is accepted, with no type check, and bound as Me; an empty list or
        /// more than one argument gives the empty stream.
        /// </summary>
        public Flowable MatchSelfArgs(Compound exp,Environment env,Globals globals)
        {
            Frame bframe=PairFrame.nil;
            if(exp != Compound.nil && (exp.cdr == Compound.nil)){
                 bframe=bframe.addBinding(new Binding(SymbolConstants.Me,(Flowable)exp.car));
                 return bframe;
            }else{
                 return KStream.theEmptyStream;
            }
        }

        public Flowable SetSelf(Environment env,Globals globals)
        {
            // Reads Me from the frame adjoined in apply and stores it as TSelf.
            return env.setVariable(SymbolConstants.TSelf,env.lookupVariable(SymbolConstants.Me));
        }

        public Flowable GetTypeKeyword(Environment env,Globals globals)
        {
            // IsNull is applied to the current type keyword, and its result is flatmapped into an
            // ifinternalfunction that dispatches back into ifmethod with label 1106 or 1105.
            return  env.lookupVariable(SymbolConstants.IsNull).apply(env.lookupVariable(SymbolConstants.TypeKeyword).crossCons((Flowable)Compound.nil),(Flowable)null,globals).flatmap((InternalFunction) new ifinternalfunction(1106, 1105, this, env, globals));
        }

        /// <summary>
        /// Matches args for the branch chosen by closureid, adjoins the first matched frame to the
        /// captured environment and runs the body there. For example, with id 1 and args (x), Me is
        /// bound to x and TSelf is set to x; with args (x y) the match fails and the fallback below
        /// decides the result.
        /// </summary>
        public override Flowable apply(Compound args,Flowable exp,Globals globals)
        {
             Flowable value = null;
             Flowable ret = null;
             switch(closureid) {
             case 3:
              ret=this.MatchScopeArgs(args,env,globals);
              if(ret!=KStream.theEmptyStream)
               value=this.ApplyScope(env.adjoin((Frame)ret.getHead()),globals);
              break;
             case 2:
              // Ids 0 and 2 take no arguments; any argument makes the match fail.
              if (args == Compound.nil){
               ret=PairFrame.nil;
               value=this.GetSelf(env.adjoin((Frame)ret.getHead()),globals);
              }
              else
              ret=KStream.theEmptyStream;
              break;
             case 1:
              ret=this.MatchSelfArgs(args,env,globals);
              if(ret!=KStream.theEmptyStream)
               value=this.SetSelf(env.adjoin((Frame)ret.getHead()),globals);
              break;
             case 0:
              if (args == Compound.nil){
               ret=PairFrame.nil;
               value=this.GetTypeKeyword(env.adjoin((Frame)ret.getHead()),globals);
              }
              else
              ret=KStream.theEmptyStream;
              break;

             }
             // On a failed match the result depends on exp: the CallXOperator symbol gives the
             // empty stream, any other symbol is returned unchanged, and anything else raises
             // OutOfTheLanguageException.
             if(ret==KStream.theEmptyStream)
              if (exp == SymbolConstants.CallXOperator)
               value = KStream.theEmptyStream;
              else if (exp is SymbolAtom)
               value=exp;
              else
               throw new OutOfTheLanguageException(exp);

            return value;

        }

        /// <summary>
        /// Callback for the GenericInternalFunction instances created in MatchStringName (label 0)
        /// and MatchCharName (label 1). Here arg is a frame from the atom match, and state is
        /// unpacked as exp, env, globals.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) {
            Flowable result = null;
            switch(label) {
            case 0:
             result = this.BindStringName((Sexp) state[0], (Frame) arg, (Environment) state[1],(Globals) state[2]);
             break;
            case 1:
             result = this.BindCharName((Sexp) state[0], (Frame) arg, (Environment) state[1],(Globals) state[2]);
             break;

            }
            return result;
        }

    }
}
