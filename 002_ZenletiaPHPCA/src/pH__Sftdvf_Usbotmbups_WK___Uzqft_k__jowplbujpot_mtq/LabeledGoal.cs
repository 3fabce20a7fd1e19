/*
 * Evaluates one of four small closures picked by the id given at construction, each checking the
 * argument list against a pattern before running its body in the closure's environment extended
 * with the bindings the match produced. Id 0 reads or fills a type slot after a null test, ids 1
 * and 2 set and read a self slot, and id 3 binds a scope argument and derives a type for the
 * constant under ConstantId. That derivation tries a string-atom pattern and then a CharValue
 * functor pattern; each binds Name and S in a frame that the matching Evaluate method reads.
 * Pattern steps chain through flatmap, so call must route each label back to its Bind method.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.utils.builtin;
using Zenletia.Kablok.Runtime.evaluator.streams.builtin;
using Zenletia.Kablok.Runtime.evaluator.bultins;
using Zenletia.Kablok.Runtime.evaluator.bultins.io;
using Zenletia.Kablok.Runtime.evaluator.bultins.quote;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq {
  [System.Serializable]
 public class LabeledGoal : ClosureAtom {
   /// <summary>
   /// Branch targets for the conditional built in EvaluateTypeCheck: 1111 returns the stored
   /// TypeKeyword value, and 1112 computes one through CalcType and stores it. Any other label
   /// returns null.
   /// </summary>
   public override Flowable ifmethod (int label, Environment env, Globals globals) {
     Flowable _internal_ret = null;
     switch(label) {
       case 1111 : _internal_ret = env.lookupVariable(SymbolConstants.TypeKeyword); break;
       case 1112 : _internal_ret = env.setVariable(SymbolConstants.TypeKeyword, env.lookupVariable(SymbolConstants.CalcType).apply(Compound.nil, null, globals)); break;
     }
     return _internal_ret;
   }
   /// <summary>
   /// Succeeds only for a one-element list whose element passes the Scope type test, yielding a
   /// frame with Sco bound to it; a wrong count or type gives the empty stream, which apply treats
   /// as a failed match.
   /// </summary>
   public Flowable MatchTypedArgument (Compound exp, Environment env, Globals globals) {
     Frame cframe = PairFrame.nil;
     if (exp != Compound.nil && exp.cdr == Compound.nil) {
       if (AMHelper.isType (SymbolConstants.Scope, exp.car, env, globals)) cframe = cframe.addBinding (new Binding (SymbolConstants.Sco, (Flowable)(exp.car))); else return KStream.theEmptyStream;
       return cframe;
     } else return KStream.theEmptyStream;
   }
   /// <summary>
   /// Runs with Sco bound by MatchTypedArgument, which ResolveType and the Evaluate methods both
   /// read. ValType and IdType are forced in full before Joint uses them, so their side effects
   /// happen first.
   /// </summary>
   public Flowable ResolveType (Environment env, Globals globals) {
     ((Sexp)env.defineVariable (SymbolConstants.ValType, env.lookupVariable(SymbolConstants.ToTypeStar).apply (env.lookupVariable(SymbolConstants.InitialValue).crossCons (env.lookupVariable(SymbolConstants.Sco).crossCons((Flowable)(Compound.nil))), null, globals))).forceAllSolutions();
     ((Sexp)env.defineVariable (SymbolConstants.IdType, ClassifyConstant (env, globals))).forceAllSolutions();
     // Sends the Joint message to the classified identifier type with the value type as its only
     // argument; only the side effects count, since the result is forced and dropped.
     MUtils.the_sexecuting (SymbolConstants.Joint, env.lookupVariable(SymbolConstants.IdType)).apply (env.lookupVariable(SymbolConstants.ValType).crossCons((Flowable)(Compound.nil)), null, globals).forceAllSolutions();
     // The method's result is whatever setVariable returns when MyType is assigned the
     // BooleanMarker value.
     return env.setVariable (SymbolConstants.MyType, env.lookupVariable(SymbolConstants.BooleanMarker).apply (Compound.nil, null, globals));
   }
   /// <summary>
   /// Tries the string pattern first and the CharValue functor second, so a bare string atom never
   /// reaches the functor test. On success, the first frame of the match stream extends the
   /// environment so Name and S are visible to the Evaluate step.
   /// </summary>
   public Flowable ClassifyConstant (Environment env, Globals globals) {
     Sexp exp = env.lookupVariable(SymbolConstants.ConstantId).getHead();
     Flowable cframe = null;
     Frame emptyFrame = PairFrame.nil;
     if ((cframe = MatchStringPattern (exp, emptyFrame, env, globals)) != KStream.theEmptyStream) {
       env = env.adjoin ((Frame)cframe.getHead());
       return EvaluateStringConstant (env, globals);
     } else if ((cframe = MatchCharFunctor (exp, emptyFrame, env, globals)) != KStream.theEmptyStream) {
       env = env.adjoin ((Frame)cframe.getHead());
       return EvaluateCharConstant (env, globals);
     } else {
       cframe = PairFrame.nil;
       env = env.adjoin ((Frame)cframe.getHead());
       return env.lookupVariable(SymbolConstants.EmptyMarker).apply (Compound.nil, null, globals);
     }
   }
   /// <summary>
   /// Builds an identifier K from the bound Name, marks it with the ConstantName classification,
   /// then derives its type within the scope Sco. The steps are identical to
   /// EvaluateStringConstant.
   /// </summary>
   public Flowable EvaluateCharConstant (Environment env, Globals globals) {
     ((Sexp)env.defineVariable (SymbolConstants.K, env.lookupVariable(SymbolConstants.IdMarker).apply (env.lookupVariable(SymbolConstants.Name).crossCons((Flowable)(Compound.nil)), null, globals))).forceAllSolutions();
     MUtils.the_sexecuting (SymbolConstants.SetContextClassification, env.lookupVariable(SymbolConstants.K)).apply (((Sexp)SymbolConstants.ConstantName).crossCons((Flowable)(Compound.nil)), null, globals).forceAllSolutions();
     return env.lookupVariable(SymbolConstants.ToTypeStar).apply (env.lookupVariable(SymbolConstants.K).crossCons (env.lookupVariable(SymbolConstants.Sco).crossCons((Flowable)(Compound.nil))), null, globals);
   }
   /// <summary>
   /// The functor check returns the expression when its head is CharValue, otherwise null; only the
   /// argument list after the head is matched further.
   /// </summary>
   public Flowable MatchCharFunctor (Sexp exp, Frame cframe, Environment env, Globals globals) {
     if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, (Sexp)SymbolConstants.CharValue)) != null) return MatchCharArguments (((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
   }
   /// <summary>
   /// Exactly one argument is allowed, as in (CharValue "ab"); zero or two arguments fail with the
   /// empty stream.
   /// </summary>
   public Flowable MatchCharArguments (Compound exp, Frame cframe, Environment env, Globals globals) {
     if (exp != Compound.nil && exp.cdr == Compound.nil) return MatchCharPattern (exp.car, cframe, env, globals); else return KStream.theEmptyStream;
   }
   /// <summary>
   /// Matches the atom into a frame binding S, then flatmaps each resulting frame through call with
   /// label 1, which adds the Name binding. The args array is the state that call unpacks by
   /// position.
   /// </summary>
   public Flowable MatchCharPattern (Sexp exp, Frame cframe, Environment env, Globals globals) {
     Flowable _internal_ret = null;
     Flowable acc = null;
     acc = MatchCharStringAtom (exp, cframe, env, globals);
     Flowable __cps_v5_1 = (Flowable)(acc);
     LabeledGoal __cps_v5_0 = this;
     int label = 1;
     object[] args = new object [3] {exp, env, globals};
     // Label 1 and the exp, env, globals order must match the case in call, or the wrong Bind
     // method or wrong casts would follow.
     _internal_ret = __cps_v5_1.flatmap (new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(__cps_v5_0, label, args));
     return _internal_ret;
   }
   public Flowable BindCharName (Sexp exp, Frame cframe, Environment env, Globals globals) {
     cframe = cframe.addBinding (new Binding (SymbolConstants.Name, (Flowable)(exp)));
     return cframe;
   }
   /// <summary>
   /// Only a StringAtom matches. Its characters become a list, so for the atom "ab" S is bound to a
   /// segment over the list of its two characters.
   /// </summary>
   public Flowable MatchCharStringAtom (Sexp exp, Frame cframe, Environment env, Globals globals) {
     if (exp is StringAtom) return MatchCharCharList (((StringAtom)exp).toCharList(), cframe, env, globals); else return KStream.theEmptyStream;
   }
   public Flowable MatchCharCharList (Compound exp, Frame cframe, Environment env, Globals globals) => BindCharSegment (exp, exp, cframe, env, globals);
   /// <summary>
   /// The segment spans the whole character list: it starts at exp and ends at nil.
   /// </summary>
   public Flowable BindCharSegment (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding (new Binding (SymbolConstants.S, (Flowable)(new SegmentAtom (exp, Compound.nil))));
   public Flowable EvaluateStringConstant (Environment env, Globals globals) {
     ((Sexp)env.defineVariable (SymbolConstants.K, env.lookupVariable(SymbolConstants.IdMarker).apply (env.lookupVariable(SymbolConstants.Name).crossCons((Flowable)(Compound.nil)), null, globals))).forceAllSolutions();
     MUtils.the_sexecuting (SymbolConstants.SetContextClassification, env.lookupVariable(SymbolConstants.K)).apply (((Sexp)SymbolConstants.ConstantName).crossCons((Flowable)(Compound.nil)), null, globals).forceAllSolutions();
     return env.lookupVariable(SymbolConstants.ToTypeStar).apply (env.lookupVariable(SymbolConstants.K).crossCons (env.lookupVariable(SymbolConstants.Sco).crossCons((Flowable)(Compound.nil))), null, globals);
   }
   /// <summary>
   /// Same chain as MatchCharPattern but uses label 0. Here the matched expression is the constant
   /// itself rather than the argument of a CharValue form.
   /// </summary>
   public Flowable MatchStringPattern (Sexp exp, Frame cframe, Environment env, Globals globals) {
     Flowable _internal_ret = null;
     Flowable acc = null;
     acc = MatchStringAtom (exp, cframe, env, globals);
     Flowable __cps_v4_1 = (Flowable)(acc);
     LabeledGoal __cps_v4_0 = this;
     int label = 0;
     object[] args = new object [3] {exp, env, globals};
     _internal_ret = __cps_v4_1.flatmap (new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(__cps_v4_0, label, args));
     return _internal_ret;
   }
   public Flowable BindStringName (Sexp exp, Frame cframe, Environment env, Globals globals) {
     cframe = cframe.addBinding (new Binding (SymbolConstants.Name, (Flowable)(exp)));
     return cframe;
   }
   /// <summary>
   /// For a StringAtom, Name ends up bound to the atom itself and S to the segment of its
   /// characters.
   /// </summary>
   public Flowable MatchStringAtom (Sexp exp, Frame cframe, Environment env, Globals globals) {
     if (exp is StringAtom) return MatchStringCharList (((StringAtom)exp).toCharList(), cframe, env, globals); else return KStream.theEmptyStream;
   }
   public Flowable MatchStringCharList (Compound exp, Frame cframe, Environment env, Globals globals) => BindStringSegment (exp, exp, cframe, env, globals);
   public Flowable BindStringSegment (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding (new Binding (SymbolConstants.S, (Flowable)(new SegmentAtom (exp, Compound.nil))));
   public Flowable GetSelf (Environment env, Globals globals) => env.lookupVariable(SymbolConstants.TSelf);
   /// <summary>
   /// Binds Me to the only argument. For instance, args (x) yields Me = x, while () or (x y) fails.
   /// </summary>
   public Flowable MatchSingleArgument (Compound exp, Environment env, Globals globals) {
     Frame cframe = PairFrame.nil;
     if (exp != Compound.nil && exp.cdr == Compound.nil) {
       cframe = cframe.addBinding (new Binding (SymbolConstants.Me, (Flowable)(exp.car)));
       return cframe;
     } else return KStream.theEmptyStream;
   }
   public Flowable SetSelf (Environment env, Globals globals) => env.setVariable (SymbolConstants.TSelf, env.lookupVariable(SymbolConstants.Me));
   /// <summary>
   /// The null test's result stream is flatmapped into the conditional, which picks ifmethod label
   /// 1112 or 1111 for each result.
   /// </summary>
   public Flowable EvaluateTypeCheck (Environment env, Globals globals) => env.lookupVariable(SymbolConstants.IsNull).apply (env.lookupVariable(SymbolConstants.TypeKeyword).crossCons((Flowable)(Compound.nil)), null, globals).flatmap (new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1112,1111,this,env,globals));
   /// <summary>
   /// Continuation entry for flatmap: state holds exp, env and globals in that order, and arg is
   /// the frame produced by the previous match step.
   /// </summary>
   public override Flowable call (int label, object[] state, Sexp arg) {
     Flowable _internal_ret = null;
     switch(label) {
       case 0 : _internal_ret = BindStringName ((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
       case 1 : _internal_ret = BindCharName ((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
     }
     return _internal_ret;
   }
   private int closureid = 0;
   /// <summary>
   /// The id fixes which body apply runs, and env is the captured environment that every body
   /// extends.
   /// </summary>
   public  LabeledGoal (int cid, Environment env, Globals globals) : base(env) => closureid = cid;
   public override Flowable apply (Compound args, Flowable exp, Globals globals) {
     Flowable _internal_ret = null;
     Flowable exp_1 = null;
     // Each case sets exp_1 to the match result, so the check after the switch can tell a failed
     // match. An id outside 0 to 3 leaves both exp_1 and the result null, and null is returned.
     switch(closureid) {
       case 3 : {
         exp_1 = MatchTypedArgument (args, env, globals);
         if (exp_1 != KStream.theEmptyStream) _internal_ret = ResolveType (env.adjoin((Frame)exp_1.getHead()), globals);
           break;
       }
       case 2 : {
         // Ids 0 and 2 take no arguments; any argument makes the match fail.
         if (args == Compound.nil) {
           exp_1 = PairFrame.nil;
           _internal_ret = GetSelf (env.adjoin((Frame)exp_1.getHead()), globals);
         } else exp_1 = KStream.theEmptyStream;
           break;
       }
       case 1 : {
         exp_1 = MatchSingleArgument (args, env, globals);
         if (exp_1 != KStream.theEmptyStream) _internal_ret = SetSelf (env.adjoin((Frame)exp_1.getHead()), globals);
           break;
       }
       case 0 : {
         if (args == Compound.nil) {
           exp_1 = PairFrame.nil;
           _internal_ret = EvaluateTypeCheck (env.adjoin((Frame)exp_1.getHead()), globals);
         } else exp_1 = KStream.theEmptyStream;
           break;
       }
     }
     // On a failed match the result depends on exp: the CallXOperator symbol gives the empty
     // stream, any other symbol is returned unchanged, and a non-symbol raises
     // OutOfTheLanguageException.
     if (exp_1 == KStream.theEmptyStream) if ((object)exp == (object)SymbolConstants.CallXOperator) _internal_ret = KStream.theEmptyStream; else if (exp is SymbolAtom) _internal_ret = exp;
       else throw new OutOfTheLanguageException (exp);
     return _internal_ret;
   }
 }
}
