/*
 * Creates a type constructor whose execbody fills a new instance environment with state slots and
 * numbered closures. Binding it under a functor also binds VbType to the same object. match
 * accepts two VbType arguments and binds them as Args and Obj. During execbody, ArgsMatchMultiply
 * tests whether the head of Args has the shape (Multiply (SameAsFuncReturn) ...). The
 * ifinternalfunction then dispatches through ifmethod either to WrapObjAndArgs or to a plain TRUE.
 * The pattern matchers chain through flatmap continuations that come back in through call.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;

namespace PHPTyper.Closures7 {
    [System.Serializable]
    public class ClearHelper : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor {
        /// <summary>
        /// Binds the functor to a new instance; the constructor also binds VbType to that same
        /// instance in env, so both names resolve to one object.
        /// </summary>
        public static Flowable Define(SymbolAtom functor, Environment env, Globals globals) =>
                                     env.defineVariable(functor                          , new ClearHelper(env, globals));

        /// <summary>
        /// Reads Args and Obj, which match binds, so both must already be present in env. Slots and
        /// closures are defined before the calls near the end because those calls look up Self,
        /// MyselfUpper and MyConstructor by name.
        /// </summary>
        public override void execbody(Environment env, Globals globals) {
            // Self starts as the result of applying Fail to an empty argument list; Source,
            // Strength and Context start from marker values looked up in env.
            env.defineVariable(SymbolConstants.Self, env.lookupVariable(SymbolConstants.Fail).apply(Compound.nil, null, globals));
            // Each closure class takes a small integer id that selects which of its bodies runs,
            // so one class serves several slots with ids such as 0 to 3.
            env.defineVariable(SymbolConstants.MyselfUpper, new BindingClosure(0, env, globals));
            env.defineVariable(SymbolConstants.Source, env.lookupVariable(SymbolConstants.NullMarker));
            env.defineVariable(SymbolConstants.Strength, env.lookupVariable(SymbolConstants.MinStrengthMarker));
            env.defineVariable(SymbolConstants.Context, env.lookupVariable(SymbolConstants.ProcessingSubMarker));
            env.defineVariable(SymbolConstants.IsNullable, new BindingClosure(1, env, globals));
            env.defineVariable(SymbolConstants.GetSource, new BindingClosure(2, env, globals));
            env.defineVariable(SymbolConstants.SetSource, new BindingClosure(3, env, globals));
            env.defineVariable(SymbolConstants.Value, new QueryClosure(0, env, globals));
            env.defineVariable(SymbolConstants.The, new QueryClosure(1, env, globals));
            env.defineVariable(SymbolConstants.SetStrength, new QueryClosure(2, env, globals));
            env.defineVariable(SymbolConstants.GetStrength, new QueryClosure(3, env, globals));
            env.defineVariable(SymbolConstants.IncStrength, new AssertionClosure(0, env, globals));
            env.defineVariable(SymbolConstants.Add, new AssertionClosure(1, env, globals));
            env.defineVariable(SymbolConstants.GetContext, new AssertionClosure(2, env, globals));
            env.defineVariable(SymbolConstants.SetContext, new AssertionClosure(3, env, globals));
            env.defineVariable(SymbolConstants.IsIn, new ListBindingClosure(0, env, globals));
            env.defineVariable(SymbolConstants.DerefCont, new ListBindingClosure(2, env, globals));
            env.defineVariable(SymbolConstants.Initial, new ListBindingClosure(3, env, globals));
            env.defineVariable(SymbolConstants.IsRefInDynamic, Globals.FALSE);
            // ifinternalfunction receives labels 368 and 367. ifmethod below maps 368 to
            // WrapObjAndArgs and 367 to TRUE, so the Args and Obj rewrite is tied only to the 368
            // branch of the ArgsMatchMultiply test.
            ArgsMatchMultiply(env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(368,367, this, env, globals)).forceAllSolutions();
            // MyselfUpper, defined above as BindingClosure 0, is called here with the one-element
            // list (Self).
            env.lookupVariable(SymbolConstants.MyselfUpper).apply(env.lookupVariable(SymbolConstants.Self).crossCons(Compound.nil), null, globals).forceAllSolutions();
            env.defineVariable(SymbolConstants.MySymbol, new DefinitionClosure(0, env, globals));
            env.defineVariable(SymbolConstants.MyConstructor, new DefinitionClosure(1, env, globals));
            // DefMyConstructor is not defined by this method, so it must resolve from an enclosing
            // environment. It is called with the MyConstructor closure, which is why the first two
            // DefinitionClosure slots are set first.
            env.lookupVariable(SymbolConstants.DefMyConstructor).apply(env.lookupVariable(SymbolConstants.MyConstructor).crossCons(Compound.nil), null, globals).forceAllSolutions();
            // ArgInternalRef holds the result of applying Segment to an empty argument list.
            env.defineVariable(SymbolConstants.ArgInternalRef, env.lookupVariable(SymbolConstants.Segment).apply(Compound.nil, null, globals));
            env.defineVariable(SymbolConstants.SetArgInternalRef, new DefinitionClosure(2, env, globals));
            env.defineVariable(SymbolConstants.AddArgVar, new DefinitionClosure(3, env, globals));
            env.defineVariable(SymbolConstants.Flat, new ExpandClosure(0, env, globals));
            env.defineVariable(SymbolConstants.Clone, new ExpandClosure(1, env, globals));
            env.defineVariable(SymbolConstants.ToStringSymbol, new ExpandClosure(2, env, globals));
            env.defineVariable(SymbolConstants.ToRef, new ExpandClosure(3, env, globals));
            env.defineVariable(SymbolConstants.Deref, new BooleanClosure2(0, env, globals));
            env.defineVariable(SymbolConstants.Deref, new BooleanClosure2(1, env, globals));
            env.defineVariable(SymbolConstants.RefCheck, new BooleanClosure2(2, env, globals));
            env.defineVariable(SymbolConstants.IsSameReturn, new BooleanClosure2(3, env, globals));
            env.defineVariable(SymbolConstants.IsSameReturn, new IfClosure(0, env, globals));
            env.defineVariable(SymbolConstants.IsSame, new IfClosure(1, env, globals));
            env.defineVariable(SymbolConstants.IsSame, new IfClosure(2, env, globals));
            env.defineVariable(SymbolConstants.IsSame, new IfClosure(3, env, globals));
            env.defineVariable(SymbolConstants.Joint, new SpecialFormClosure2(0, env, globals));
            env.defineVariable(SymbolConstants.Joint, new SpecialFormClosure2(1, env, globals));
            env.defineVariable(SymbolConstants.Joint, new SpecialFormClosure2(2, env, globals));
            env.defineVariable(SymbolConstants.Joint, new SpecialFormClosure2(3, env, globals));
            env.defineVariable(SymbolConstants.Joint, new TypedDefineAtom(0, env, globals));
            env.defineVariable(SymbolConstants.SetObj, new TypedDefineAtom(1, env, globals));
            env.defineVariable(SymbolConstants.SetArgs, new TypedDefineAtom(2, env, globals));
        }
        /// <summary>
        /// Matches the head of Args against the multiply shape, starting from an empty frame. It
        /// returns TRUE or FALSE rather than the match frames, so a binding such as S does not
        /// reach the caller.
        /// </summary>
        public Flowable ArgsMatchMultiply(Environment env, Globals globals) {

            Sexp exp = env.lookupVariable(SymbolConstants.Args).getHead();
            Flowable result;
            Frame cframe = PairFrame.nil;


            // Any result other than the shared empty stream counts as a match.
            if((result = MatchMultiply(exp, cframe, env, globals)) != KStream.theEmptyStream) {
               return Globals.TRUE;

            } else {

               return Globals.FALSE;
            }



        }
        /// <summary>
        /// Example: (Multiply (SameAsFuncReturn) a b) passes the functor check, and its argument
        /// list ((SameAsFuncReturn) a b) goes on to MatchMultiplyArgs. A form with any other
        /// functor gives the empty stream.
        /// </summary>
        public Flowable MatchMultiply(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.MultiplyKeyword)) != null) {
               return MatchMultiplyArgs(((Compound)exp).cdr, cframe, env, globals);

            } else {
               return KStream.theEmptyStream;

            }
        }
        /// <summary>
        /// The first argument must be (SameAsFuncReturn) with no arguments of its own. The label 0
        /// continuation carries the remaining arguments, env and globals into call, which binds
        /// those arguments to S. An empty argument list fails.
        /// </summary>
        public Flowable MatchMultiplyArgs(Compound exp, Frame cframe, Environment env, Globals globals) {
            if(!object.ReferenceEquals(exp, Compound.nil)) {
               return MatchSameAsFuncReturn(exp.car, cframe, env, globals)
                         .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[]{exp.cdr, env, globals}));

            } else {
               return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// For the example above, S is bound to a SegmentAtom over (a b), the arguments left after
        /// (SameAsFuncReturn).
        /// </summary>
        public Flowable BindRest(Compound exp, Frame cframe, Environment env, Globals globals) =>
            BindRestSegment(exp, exp, cframe, env, globals);
        public Flowable BindRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) =>
            cframe = cframe.addBinding(new Binding(SymbolConstants.S, new SegmentAtom(exp, Compound.nil)));
        /// <summary>
        /// Requires the SameAsFuncReturn functor, then hands its argument list to MatchEmpty, which
        /// requires it to be empty.
        /// </summary>
        public Flowable MatchSameAsFuncReturn(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.SameAsFuncReturn)) != null) {
               return MatchEmpty(((Compound)exp).cdr, cframe, env, globals);

            } else {
               return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Succeeds only on the nil list, returning the incoming frame unchanged as the result.
        /// </summary>
        public Flowable MatchEmpty(Compound exp, Frame cframe, Environment env, Globals globals) {
            if(object.ReferenceEquals(exp, Compound.nil)) {

               return cframe;
            } else { return KStream.theEmptyStream; }

        }
        /// <summary>
        /// Obj is reassigned first, so the later lookup of Obj already sees the wrapped value. For
        /// an original o, Obj becomes Bang applied to o. Args becomes Multiply applied to the
        /// result of Bang on that new Obj.
        /// </summary>
        public Flowable WrapObjAndArgs(Environment env, Globals globals) {
            env.setVariable(SymbolConstants.Obj, env.lookupVariable(SymbolConstants.BangKeyword).apply(env.lookupVariable(SymbolConstants.Obj).crossCons(Compound.nil), null, globals)).forceAllSolutions();

            return env.setVariable(SymbolConstants.Args, env.lookupVariable(SymbolConstants.MultiplyKeyword).apply(env.lookupVariable(SymbolConstants.BangKeyword).apply(env.lookupVariable(SymbolConstants.Obj).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals));
        }
        /// <summary>
        /// Accepts exactly two arguments, each passing the VbType test; the first is bound to Args
        /// and the second to Obj. Any other length, or a failed type test, gives the empty stream.
        /// </summary>
        public override Flowable match(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if(exp.Length() == 2) {
               if(AMHelper.isType(SymbolConstants.VbType, exp.car, env, globals)) {
                  cframe = cframe.addBinding(new Binding(SymbolConstants.Args, exp.car));
               } else { return KStream.theEmptyStream; }
               exp = exp.cdr;
               if(AMHelper.isType(SymbolConstants.VbType, exp.car, env, globals)) {
                  cframe = cframe.addBinding(new Binding(SymbolConstants.Obj, exp.car));
               } else { return KStream.theEmptyStream; }
               exp = exp.cdr;

               return cframe;
            } else { return KStream.theEmptyStream; }


        }
        /// <summary>
        /// Entry point for flatmap continuations. Label 0 is registered by MatchMultiplyArgs: state
        /// holds the remaining arguments, env and globals, and arg is the frame produced for the
        /// first argument. Other labels return null.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) {
            Flowable result = null;
            switch(label) {
              case 0:
                result = BindRest((Compound)(state[0]), (Frame)arg, (Environment)(state[1]), (Globals)(state[2]));
                break;
            }
            return result;
        }
        /// <summary>
        /// Branch bodies for the ifinternalfunction built in execbody, chosen by its two label
        /// numbers.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals) {
            Flowable result = null;
            switch(label) {
              case 367:
                result = Globals.TRUE;
                break;
              case 368:
                result = WrapObjAndArgs(env, globals);
                break;
            }
            return result;
        }

        /// <summary>
        /// Passes Arrow to the base constructor, keeps env and globals on the instance, sets type
        /// to VbType, and binds VbType in e to this instance.
        /// </summary>
        public ClearHelper(Environment e, Globals g) : base(SymbolConstants.Arrow) {
           this.env = e; this.globals = g; this.type = SymbolConstants.VbType;
           e.defineVariable(SymbolConstants.VbType, this);
        }

    }
}
