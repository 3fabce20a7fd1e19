/*
 * Implements typer procedures as one closure class over the Kablok runtime. The id given to the
 * constructor picks, in apply, which of four procedures runs: building a class value from a name
 * and field list, adding one field to the members under construction, seeking a field's type
 * through a class, or recording a given type. Each procedure first binds its arguments into a
 * fresh frame by arity or pattern, adjoins that frame to the captured environment, then defines
 * variables there one after another, forcing each stream so later steps can read them. Conditional
 * branches are handed to ifinternalfunction objects as label pairs and come back through ifmethod,
 * and a deferred pattern alternative comes back through call.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime;

namespace PHPTyper.Closures5
{
    [Serializable]
    public class SystemProcedure : ClosureAtom
    {
        /// <summary>
        /// Runs one branch of a conditional set up elsewhere in this class. Each ifinternalfunction
        /// is built with a pair of these labels: 88/87 and 92/91 in SeekField, 90/89 in
        /// LookupFieldInClass, and 86/85 in AddFieldBinding. The branch bodies read variables that
        /// the caller defined in env beforehand. A label with no case leaves the result null.
        /// </summary>
        override public Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable retval = null;
            switch (label)
            {
	case 91:
		// Calls NullKeyword with an empty argument list, the alternative to searching the class in
		// case 92.
		retval = env.lookupVariable(TyperSymbols.NullKeyword).apply((Compound) Compound.nil, (Flowable) null, globals);
		break;
	case 92:
		// Searches the class bound to ClassToSeek for FieldToSeek.
		retval = LookupFieldInClass(env, globals);
		break;
	case 89:
		// Returns the value that LookupFieldInClass has just stored in UtClass.
		retval = env.lookupVariable(TyperSymbols.UtClass);
		break;
	case 90:
		retval = env.lookupVariable(TyperSymbols.NullKeyword).apply((Compound) Compound.nil, (Flowable) null, globals);
		break;
	case 87:
		// Applies AmpType to the one-element list holding the field symbol, the alternative to the
		// AmpId branch in case 88.
		retval = env.lookupVariable(TyperSymbols.AmpType).apply(env.lookupVariable(TyperSymbols.FieldSymbol).crossCons((Flowable) Compound.nil), (Flowable) null, globals);
		break;
	case 88:
		retval = env.lookupVariable(TyperSymbols.AmpId).apply(env.lookupVariable(TyperSymbols.FieldSymbol).crossCons((Flowable) Compound.nil), (Flowable) null, globals);
		break;
	case 85:
		// Builds RestKeyword(FieldType, GetInitial(FieldType)), pairing the field type with the
		// result of GetInitial on that same type.
		retval = env.lookupVariable(TyperSymbols.RestKeyword).apply(env.lookupVariable(TyperSymbols.FieldType).crossCons(env.lookupVariable(TyperSymbols.GetInitial).apply(env.lookupVariable(TyperSymbols.FieldType).crossCons((Flowable) Compound.nil), (Flowable) null, globals).crossCons((Flowable) Compound.nil)), (Flowable) null, globals);
		break;
	case 86:
		// Uses the field type unchanged, the alternative to the RestKeyword wrapping in case 85.
		retval = env.lookupVariable(TyperSymbols.FieldType);
		break;
}

            return retval;
        }

        /// <summary>
        /// Binding rule for closure 3. It succeeds only on exactly one argument, which is bound to
        /// TSymbol. For args (int), the frame binds TSymbol to int, while () or (a b) give the
        /// empty stream, which apply treats as a failed match.
        /// </summary>
        public Flowable BindTypeArgument(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;

            if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
            {
                frame = frame.addBinding(new Binding(TyperSymbols.TSymbol, exp.car));
                return frame;
            }
            else return KStream.theEmptyStream;
        }

        /// <summary>
        /// Body of closure 3. It copies the bound argument into TyperLastEvaluatedType and returns
        /// what setVariable returns.
        /// </summary>
        public Flowable SetLastEvaluatedType(Environment env, Globals globals)
        {
            return env.setVariable(TyperSymbols.TyperLastEvaluatedType, env.lookupVariable(TyperSymbols.TSymbol));
        }

        /// <summary>
        /// Binding rule for closure 2. It needs exactly three arguments and binds them by position
        /// to ModSymbol, FieldSymbol and TypeSymbol. A list of 2 or 4 arguments yields the empty
        /// stream.
        /// </summary>
        public Flowable BindSeekFieldArguments(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;

            if (exp.Length() == 3)
            {
                frame = frame.addBinding(new Binding(TyperSymbols.ModSymbol, exp.car));
                exp = exp.cdr;
                frame = frame.addBinding(new Binding(TyperSymbols.FieldSymbol, exp.car));
                exp = exp.cdr;
                frame = frame.addBinding(new Binding(TyperSymbols.TypeSymbol, exp.car));
                exp = exp.cdr;
                return frame;
            }
            else return KStream.theEmptyStream;
        }

        /// <summary>
        /// Body of closure 2. The definitions run in this order because each reads earlier ones:
        /// FieldToSeek depends on TypeSymbol, ClassType on ModSymbol, ModToSeek on ClassType,
        /// ClassToSeek on ModToSeek, and ResultSymbol on ClassToSeek and FieldToSeek.
        /// forceAllSolutions makes each stream produce its values before the next step looks the
        /// variable up.
        /// </summary>
        public Flowable SeekField(Environment env, Globals globals)
        {
            ((Sexp) env.defineVariable(TyperSymbols.FieldToSeek, env.lookupVariable(TyperSymbols.EqualP).apply(env.lookupVariable(TyperSymbols.TypeSymbol).crossCons(((Sexp) AtomConstants.IdName).crossCons((Flowable) Compound.nil)), (Flowable) null, globals).flatmap((InternalFunction) (new ifinternalfunction(88, 87, this, env, globals))))).forceAllSolutions();

            ((Sexp) env.defineVariable(TyperSymbols.ClassType, env.lookupVariable(TyperSymbols.Eval).apply(env.lookupVariable(TyperSymbols.TypeOfClass).apply(env.lookupVariable(TyperSymbols.ModSymbol).crossCons((Flowable) Compound.nil), (Flowable) null, globals).crossCons(env.lookupVariable(TyperSymbols.ExtSymboltableEnvStar).crossCons((Flowable) Compound.nil)), (Flowable) null, globals))).forceAllSolutions();

            ((Sexp) env.defineVariable(TyperSymbols.ModToSeek, SelectModToSeek(env, globals))).forceAllSolutions();

            ((Sexp) env.defineVariable(TyperSymbols.ClassToSeek, Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(TyperSymbols.BoundTo, env.lookupVariable(TyperSymbols.TyperProjectScope)).apply(env.lookupVariable(TyperSymbols.ModToSeek).crossCons((Flowable) Compound.nil), (Flowable) null, globals))).forceAllSolutions();

            ((Sexp) env.defineVariable(TyperSymbols.ResultSymbol, ClassToSeekIsClass(env, globals).flatmap((InternalFunction) (new ifinternalfunction(92, 91, this, env, globals))))).forceAllSolutions();

            // The found type, or the NullKeyword result, becomes the last evaluated type.
            return env.setVariable(TyperSymbols.TyperLastEvaluatedType, env.lookupVariable(TyperSymbols.ResultSymbol));
        }

        /// <summary>
        /// Tests whether the head of ClassToSeek has the ClassKeyword functor. It returns
        /// Globals.TRUE or Globals.FALSE rather than a stream of frames, and the SSymbol binding
        /// made by the match is not used further.
        /// </summary>
        public Flowable ClassToSeekIsClass(Environment env, Globals globals)
        {
            Sexp expr = env.lookupVariable(TyperSymbols.ClassToSeek).getHead();
            Flowable solutions = null;
            Frame newframe = PairFrame.nil;

            if ((solutions = MatchClassPattern(expr, newframe, env, globals)) != KStream.theEmptyStream) return Globals.TRUE;

            solutions = PairFrame.nil;

            return Globals.FALSE;
        }

        /// <summary>
        /// wfeFunctorCheckExpression gives null when the functor is not ClassKeyword. On a match,
        /// only the part after the functor is passed on to be bound.
        /// </summary>
        public Flowable MatchClassPattern(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (
     ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ClassKeyword)) != null))
            return MatchClassSegment(((Compound) exp).cdr,cframe,env,globals);

            else return KStream.theEmptyStream;
        }

        public Flowable MatchClassSegment(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindClassSegment(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Binds SSymbol to a segment covering the whole tail, so (ClassKeyword a b) binds it to
        /// the segment a b; iseg is not consulted.
        /// </summary>
        public Flowable BindClassSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(TyperSymbols.SSymbol, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        /// <summary>
        /// The class-found branch of SeekField, run in SeekField's environment. It defines UtClass
        /// by looking FieldToSeek up through the Vbtable/BoundTo path of ClassToSeek. It then
        /// branches 90/89 on EqualP of that lookup result and FieldToSeek: one side yields
        /// NullKeyword(), the other the stored UtClass.
        /// </summary>
        public Flowable LookupFieldInClass(Environment env, Globals globals)
        {
            ((Sexp) env.defineVariable(TyperSymbols.UtClass, Zenletia.Kablok.Runtime.matcher.MUtils.theexecuting(new Compound(TyperSymbols.Vbtable, new Compound(TyperSymbols.BoundTo, Compound.nil)), env.lookupVariable(TyperSymbols.ClassToSeek)).apply(env.lookupVariable(TyperSymbols.FieldToSeek).crossCons((Flowable) Compound.nil), (Flowable) null, globals))).forceAllSolutions();

            return env.lookupVariable(TyperSymbols.EqualP).apply(env.lookupVariable(TyperSymbols.UtClass).crossCons(env.lookupVariable(TyperSymbols.FieldToSeek).crossCons((Flowable) Compound.nil)), (Flowable) null, globals).flatmap((InternalFunction) (new ifinternalfunction(90, 89, this, env, globals)));
        }

        /// <summary>
        /// Chooses how to name the module from the evaluated ClassType. A head equal to One or
        /// Three gives AmpId(ModSymbol), Two gives AmpType(ModSymbol), and anything else gives
        /// Globals.FALSE. The checks run in that order and the first match wins.
        /// </summary>
        public Flowable SelectModToSeek(Environment env, Globals globals)
        {
            Sexp expr = env.lookupVariable(TyperSymbols.ClassType).getHead();
            Flowable solutions = null;
            Frame newframe = PairFrame.nil;

            if ((solutions = MatchOne(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                // The matchers hand back the nil frame they were given, so ModSymbol is still
                // found through the outer frames.
                env = env.adjoin((Frame) solutions.getHead());

                return env.lookupVariable(TyperSymbols.AmpId).apply(env.lookupVariable(TyperSymbols.ModSymbol).crossCons((Flowable) Compound.nil), (Flowable) null, globals);
            }
            else if ((solutions = MatchTwo(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame) solutions.getHead());

                return env.lookupVariable(TyperSymbols.AmpType).apply(env.lookupVariable(TyperSymbols.ModSymbol).crossCons((Flowable) Compound.nil), (Flowable) null, globals);
            }
            else if ((solutions = MatchThree(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame) solutions.getHead());

                return env.lookupVariable(TyperSymbols.AmpId).apply(env.lookupVariable(TyperSymbols.ModSymbol).crossCons((Flowable) Compound.nil), (Flowable) null, globals);
            }
            else return Globals.FALSE;
        }

        /// <summary>
        /// Matches by equalp against a constant only and returns the incoming frame unchanged on
        /// success. MatchTwo and MatchOne follow the same rule.
        /// </summary>
        public Flowable MatchThree(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!(expr.equalp(AtomConstants.Three))) return KStream.theEmptyStream;

            return cframe;
        }

        public Flowable MatchTwo(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!(expr.equalp(AtomConstants.Two))) return KStream.theEmptyStream;

            return cframe;
        }

        public Flowable MatchOne(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!(expr.equalp((Sexp) AtomConstants.One))) return KStream.theEmptyStream;

            return cframe;
        }

        /// <summary>
        /// Binding rule for closure 0. It takes exactly two arguments, bound to NameSymbol and
        /// Fields in that order.
        /// </summary>
        public Flowable BindClassArguments(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;

            if (exp.Length() == 2)
            {
                frame = frame.addBinding(new Binding(TyperSymbols.NameSymbol, exp.car));
                exp = exp.cdr;
                frame = frame.addBinding(new Binding(TyperSymbols.Fields, exp.car));
                exp = exp.cdr;
                return frame;
            }
            else return KStream.theEmptyStream;
        }

        /// <summary>
        /// Body of closure 0. Members is defined first by calling LeftArrowStar with no arguments,
        /// then UtClass is built as ClassKeyword(AmpType(name), Members), and only after that are
        /// the fields processed. Each field goes through a new closure with id 1 created over this
        /// env, so AddField can look up Members. MapSegment's result is forced and then discarded.
        /// </summary>
        public Flowable BuildClass(Environment env, Globals globals)
        {
            ((Sexp) env.defineVariable(TyperSymbols.Members, env.lookupVariable(TyperSymbols.LeftArrowStar).apply((Compound) Compound.nil, (Flowable) null, globals))).forceAllSolutions();

            ((Sexp) env.defineVariable(TyperSymbols.UtClass, env.lookupVariable(TyperSymbols.ClassKeyword).apply(env.lookupVariable(TyperSymbols.AmpType).apply(env.lookupVariable(TyperSymbols.NameSymbol).crossCons((Flowable) Compound.nil), (Flowable) null, globals).crossCons(env.lookupVariable(TyperSymbols.Members).crossCons((Flowable) Compound.nil)), (Flowable) null, globals))).forceAllSolutions();

            env.lookupVariable(TyperSymbols.MapSegment).apply((new SystemProcedure(1, env, globals)).crossCons(env.lookupVariable(TyperSymbols.Fields).crossCons((Flowable) Compound.nil)), (Flowable) null, globals).forceAllSolutions();

            return env.setVariable(TyperSymbols.TyperLastEvaluatedType, env.lookupVariable(TyperSymbols.UtClass));
        }

        /// <summary>
        /// Binding rule for closure 1. It takes exactly one argument, bound to XSymbol.
        /// </summary>
        public Flowable BindFieldArgument(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;

            if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
            {
                frame = frame.addBinding(new Binding(TyperSymbols.XSymbol, exp.car));
                return frame;
            }
            else return KStream.theEmptyStream;
        }

        public Flowable AddField(Environment env, Globals globals)
        {
            return AddFieldBinding(env, globals);
        }

        /// <summary>
        /// Body of closure 1, reached through AddField. For a field written as (EPair name type),
        /// AddBinding on Members receives LeftArrow(AmpId(name), value). The value comes from
        /// branch pair 86/85, chosen by whether the type is a class or an instance form: one side
        /// keeps the type as is, the other wraps it with RestKeyword and GetInitial. Any other
        /// shape adds nothing and returns nil.
        /// </summary>
        public Flowable AddFieldBinding(Environment env, Globals globals)
        {
            Sexp expr = env.lookupVariable(TyperSymbols.XSymbol).getHead();
            Flowable solutions = null;
            Frame newframe = PairFrame.nil;

            if ((solutions = MatchPairPattern(expr, newframe, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame) solutions.getHead());

                return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(TyperSymbols.AddBinding, env.lookupVariable(TyperSymbols.Members)).apply(env.lookupVariable(TyperSymbols.LeftArrow).apply(env.lookupVariable(TyperSymbols.AmpId).apply(env.lookupVariable(TyperSymbols.FieldName).crossCons((Flowable) Compound.nil), (Flowable) null, globals).crossCons(FieldTypeIsClassOrInstance(env, globals).flatmap((InternalFunction) (new ifinternalfunction(86, 85, this, env, globals))).crossCons((Flowable) Compound.nil)), (Flowable) null, globals).crossCons((Flowable) Compound.nil), (Flowable) null, globals);
            }

            solutions = PairFrame.nil;

            return Compound.nil;
        }

        /// <summary>
        /// Reports with TRUE or FALSE whether the head of the field type matches either the
        /// ClassKeyword form or the InstanceKeyword form.
        /// </summary>
        public Flowable FieldTypeIsClassOrInstance(Environment env, Globals globals)
        {
            Sexp expr = env.lookupVariable(TyperSymbols.FieldType).getHead();
            Flowable solutions = null;
            Frame newframe = PairFrame.nil;

            if ((solutions = MatchClassOrInstance(expr, newframe, env, globals)) != KStream.theEmptyStream) return Globals.TRUE;

            solutions = PairFrame.nil;

            return Globals.FALSE;
        }

        /// <summary>
        /// Tries the class pattern at once and the instance pattern lazily. The GenericPromise
        /// holds exp, frame, env and globals and, when forced, comes back through call with label
        /// 0, whose casts expect exactly that order. interleave combines the two solution streams.
        /// </summary>
        public Flowable MatchClassOrInstance(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Frame frame = cframe;
            Flowable solutions = null;

            solutions = MatchFieldClassPattern(exp, cframe, env, globals);

            return solutions.interleave((Forzable) (new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 0, exp, frame, env, globals)));
        }

        public Flowable MatchInstanceDeferred(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            return MatchInstancePattern(exp, cframe, env, globals);
        }

        /// <summary>
        /// Same shape as MatchClassPattern but for the InstanceKeyword functor, binding the tail to
        /// S2Symbol.
        /// </summary>
        public Flowable MatchInstancePattern(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (
     ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.InstanceKeyword)) != null))
            return MatchInstanceSegment(((Compound) exp).cdr,cframe,env,globals);

            else return KStream.theEmptyStream;
        }

        public Flowable MatchInstanceSegment(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindInstanceSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindInstanceSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(TyperSymbols.S2Symbol, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        /// <summary>
        /// Field-type counterpart of MatchClassPattern; it binds the tail to S1Symbol instead of
        /// SSymbol.
        /// </summary>
        public Flowable MatchFieldClassPattern(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (
     ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ClassKeyword)) != null))
            return MatchFieldClassSegment(((Compound) exp).cdr,cframe,env,globals);

            else return KStream.theEmptyStream;
        }

        public Flowable MatchFieldClassSegment(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindFieldClassSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindFieldClassSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(TyperSymbols.S1Symbol, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        public Flowable MatchPairPattern(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (
     ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.EPair)) != null))
            return BindPairElements(((Compound) exp).cdr,cframe,env,globals);

            else return KStream.theEmptyStream;
        }

        /// <summary>
        /// Needs exactly two elements after the EPair functor. For example, (EPair age int) binds
        /// FieldName to age and FieldType to int. Other lengths give the empty stream, so
        /// AddFieldBinding skips the entry.
        /// </summary>
        public Flowable BindPairElements(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp.Length() == 2)
            {
                cframe = cframe.addBinding(new Binding(TyperSymbols.FieldName, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(TyperSymbols.FieldType, exp.car));
                exp = exp.cdr;
                return cframe;
            }
            else return KStream.theEmptyStream;
        }

        /// <summary>
        /// Callback for deferred computations of this class. Label 0 is the instance-pattern
        /// alternative queued by MatchClassOrInstance, with state unpacked in the order it was
        /// stored.
        /// </summary>
        override public Flowable call(int label, object[] state,Sexp arg)
        {
            Flowable retval = null;
            switch (label)
        {
          case 0:
              retval = MatchInstanceDeferred((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
              break;
        }

            return retval;
        }

        /// <summary>
        /// Set at construction; apply uses it to select one of four procedures: 0 builds a class, 1
        /// adds a field, 2 seeks a field, and 3 sets the type.
        /// </summary>
        int closureid = 0;
        public SystemProcedure(int cid, Environment env, Globals globals) : base(env) {closureid = cid;}

        /// <summary>
        /// Binds args with the selected procedure's rule, adjoins the head of the resulting frame
        /// to the captured env, and runs the body in that extended environment.
        /// </summary>
        override public Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable newexp = null;
            Flowable frame = null;
            switch (closureid)
            {
              case 1:
                  frame = BindFieldArgument(args, env, globals);
                  if (!((frame) == KStream.theEmptyStream)) newexp = AddField(env.adjoin((Frame) frame.getHead()), globals);
                  break;
              case 3:
                  frame = BindTypeArgument(args, env, globals);
                  if (!((frame) == KStream.theEmptyStream)) newexp = SetLastEvaluatedType(env.adjoin((Frame) frame.getHead()), globals);
                  break;
              case 2:
                  frame = BindSeekFieldArguments(args, env, globals);
                  if (!((frame) == KStream.theEmptyStream)) newexp = SeekField(env.adjoin((Frame) frame.getHead()), globals);
                  break;
              case 0:
                  frame = BindClassArguments(args, env, globals);
                  if (!((frame) == KStream.theEmptyStream)) newexp = BuildClass(env.adjoin((Frame) frame.getHead()), globals);
                  break;
            }
            // Reached when args fail to bind. If exp is CallXOperator, the result is the empty
            // stream, meaning no solution. Any other symbol is returned as it is, and any other
            // expression throws OutOfTheLanguageException.
            if (frame == KStream.theEmptyStream)
            if (exp == TyperSymbols.CallXOperator) newexp = KStream.theEmptyStream;
            else
            if (exp is SymbolAtom) newexp = exp;
            else throw new OutOfTheLanguageException(exp);

            return newexp;
        }
    }
}
