/*
 * Implements four callable closure bodies that read and update values held in Kablok environment
 * variables. The closure id given at construction picks the body. apply checks the argument count
 * for that body, binds a single argument to z18109 in a new frame, and runs it; when the count
 * does not fit, it falls back on the value of exp. Body 3 evaluates z18995 and routes each result
 * through ifmethod. ifmethod either returns z17997 or starts a loop that keeps evaluating a
 * command and then either shifts the z19007/z18883 pair forward or calls m8696, until a
 * UserThrownKablokException with type m8694 stops it. The loop's results are yielded lazily
 * through loop_on_commands and call, and the same exception handling applies at each step.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures8
{
	
    /// <summary>
    /// Closure atom whose behaviour depends on closureid; apply is the entry point, while ifmethod
    /// and call are re-entry points used by ifinternalfunction and GenericPromise callbacks that
    /// carry this instance along.
    /// </summary>
    [Serializable]
    public class SymbolFunctor : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Continuation dispatcher for the ifinternalfunction objects built in
        /// inside_an_environment_11_ (labels 534/533) and remaining_commands_ (labels 532/531).
        /// Each label maps to one branch. A label with no case leaves the result at its default of
        /// null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            var resulting_flowable
                = default(Zenletia.Kablok.Runtime.evaluator.streams.Flowable);
            switch (label)
            {
                // Branch 533 returns the current value of z17997 unchanged.
                case 533:
                    resulting_flowable
                        = env.lookupVariable(SymbolTable2.z17997
                        );
                    break;
					
                // Branch 534 sets up the z19007/z18883 pair and runs the command loop.
                case 534:
                    resulting_flowable
                        = this.inside_an_environment(env, globals);
                    break;
					
                // Branch 531 calls the value of m8696 with no arguments; the null second argument
                // matches how every other call in this class passes exp.
                case 531:
                    resulting_flowable
                        = env.lookupVariable(SymbolTable2.m8696
                        )
                        .apply(
                            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,
                            (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,
                            globals);
                    break;
					
                // Branch 532 shifts the z19007/z18883 pair forward by one step.
                case 532:
                    resulting_flowable
                        = this.inside_an_environment_28_(env, globals);
                    break;
				
				}
            return resulting_flowable;
        }
        /// <summary>
        /// Body of closure id 3. It calls the value of z18995 with no arguments and flatmaps each
        /// solution through ifmethod, using 534 and 533 as the two branch labels. Every solution
        /// therefore yields either the z17997 value or the outcome of a full command loop.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable inside_an_environment_11_(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
    var remaining_commands
        = env.lookupVariable(
            SymbolTable2.z18995
        )
        .apply(
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,
            (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,
            globals)
        .flatmap(
            new Zenletia.Kablok.Runtime.utils.ifinternalfunction(
                534,
                533,
                this,
                env,
                globals));
    return remaining_commands;
        }

        /// <summary>
        /// Prepares the loop state in a new child environment, so these definitions shadow any
        /// outer bindings of z19007 and z18883 and never overwrite them. z19007 starts as the value
        /// of z17997 and z18883 starts as the value of z18311. Both definitions are forced at once,
        /// so they exist before the loop reads them.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable inside_an_environment(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            env = new Zenletia.Kablok.Runtime.evaluator.environments.Environment(env);
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(
                SymbolTable2.z19007,
                env.lookupVariable(
                    SymbolTable2.z17997
                )))
                .forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(
                SymbolTable2.z18883,
                env.lookupVariable(
                    SymbolTable2.z18311
                )))
                .forceAllSolutions();
            // The loop must start only after both definitions are in place, because
            // remaining_commands_ and inside_an_environment_28_ read z18883 and z19007 right away.
            return this.on_procedure_command_execution_12_(env, globals);
        }

        /// <summary>
        /// Runs the command loop to completion and returns whatever z18883 holds afterwards. The
        /// loop's own result stream is forced and then thrown away.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable on_procedure_command_execution_12_(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The extra child scope keeps anything the loop defines separate. z18883 is still
            // found through the parent created in inside_an_environment.
            env = new Zenletia.Kablok.Runtime.evaluator.environments.Environment(env);
            // forceAllSolutions drives the loop, and any lazy tail produced by loop_on_commands,
            // until every solution has been produced. Only then is z18883 read.
            this.on_procedure_argument_defn_5_(env,
                globals)
                .forceAllSolutions();
            // z18883 is read here, after inside_an_environment_28_ has had the chance to reassign
            // it during the loop.
            return env.lookupVariable(
                    SymbolTable2.z18883
            );
        }

        /// <summary>
        /// Handler for a UserThrownKablokException. parse_argument_defn_3_ succeeds only when the
        /// exception's type equals the quoted m8694. In that case the exception's contents become
        /// the result; any other type is rethrown unchanged, so it propagates past this closure.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable on_procedure_argument_defn_6_(
            Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException c,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // parse_argument_defn_3_ returns PairFrame.nil on a match and the empty stream
            // otherwise, so only the empty stream counts as "no match" here.
            if (this.parse_argument_defn_3_(c.type, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals) == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                throw c;
            return c.getContents();
        }
        /// <summary>
        /// Turns a result stream into a lazy one without forcing its tail. An empty or
        /// single-element stream is returned as is. Otherwise the head is interleaved with a
        /// GenericPromise whose label 0 and state array [result, env, globals] fit the layout that
        /// call reads. Example: for a stream a, b, c the first call yields a plus a promise. The
        /// promise yields b plus another promise, and the tail c, being a singleton, is returned
        /// directly.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable loop_on_commands(
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (result == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream
                || result.isSingletonStream())
                return result;
            else
                return result.getHead()
                .interleave(
                    new Zenletia.Kablok.Runtime.utils.GenericPromise(
                        this,
                        0,
                        new object[]{result, env, globals}));
        }

        /// <summary>
        /// Runs the command loop inside a try block. x_catch61_ stays null unless the handler ran.
        /// When no exception occurs, the loop's result goes through loop_on_commands. When one
        /// does, the handler's value is returned without that step.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable on_procedure_argument_defn_5_(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null,
                x_catch61_ = null;
            // Only a UserThrownKablokException is caught here; any other exception leaves this
            // method.
            try
            {
                result = this.remaining_commands_(env, globals);
            }
            catch (Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException c)
            {
                x_catch61_ = this.on_procedure_argument_defn_6_(
                    c, env, globals);
            }
            // A null x_catch61_ means the try block completed normally, so result holds the loop's
            // stream.
            if (x_catch61_ == null)
                x_catch61_ = this.loop_on_commands(
                    result, env, globals);
            return x_catch61_;
        }

        /// <summary>
        /// Matcher for a thrown exception's type. It succeeds, returning the frame passed in, only
        /// when exp equals a quoted atom built from m8694; it adds no bindings.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable parse_argument_defn_3_(
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            var result = default(Zenletia.Kablok.Runtime.evaluator.streams.Flowable);
            if (exp.equalp(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.QuotedAtom(
                SymbolTable2.m8694
                ))
                )   // match
            {
                result = cframe;
                return result;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// The command loop. Each pass takes the z18995 member of the current z18883 value via
        /// the_sexecuting, calls it with no arguments, and sends each solution to ifmethod with 532
        /// or 531. It forces all solutions before the next pass, so each step's variable updates
        /// are complete before the following pass reads z18883 again.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable remaining_commands_(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // go_on is never set to false in this method, so the loop ends only when an exception
            // leaves it. A UserThrownKablokException is handled in on_procedure_argument_defn_5_
            // and by call label 0.
            var go_on = true;
            while (go_on)
                Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(
                    SymbolTable2.z18995,
                    env.lookupVariable(
                        SymbolTable2.z18883
                    ))
                    .apply(
                        Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,
                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,
                        globals)
                    .flatmap(
                        new Zenletia.Kablok.Runtime.utils.ifinternalfunction(
                            532,
                            531,
                            this,
                            env,
                            globals))
                    .forceAllSolutions();
            return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
        }

        /// <summary>
        /// Applies the m8908 member of z19007 to a one-element list holding the z18311 member of
        /// z18883, forcing the result. Then z19007 takes the old z18883 and z18883 moves to its own
        /// z18311 member. The order matters: if z18883 were advanced first, z19007 would receive
        /// the new value and both variables would hold the same value.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable inside_an_environment_28_(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // crossCons with Compound.nil wraps a value as a single-element argument list; the
            // same pattern builds every one-argument call in this class.
            Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(
                SymbolTable2.m8908,
                env.lookupVariable(
                    SymbolTable2.z19007))
            .apply(
                Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(

                    SymbolTable2.z18311,
                    env.lookupVariable(
                        SymbolTable2.z18883
                    ))
                .crossCons(
                    (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
                (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,
                globals)
            .forceAllSolutions();
            // This must run before the next statement, while z18883 still holds the value from the
            // start of this step.
            env.setVariable(
                SymbolTable2.z19007,
                env.lookupVariable(
                    SymbolTable2.z18883)
            ).forceAllSolutions();
            // The z18311 member is read from the current z18883 before it is replaced. The result
            // of setVariable is returned as this branch's value.
            return env.setVariable(
                SymbolTable2.z18883,
                Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(
                    SymbolTable2.z18311,
                    env.lookupVariable(
                        SymbolTable2.z18883))
                );
        }

        /// <summary>
        /// Body of closure id 2, which takes no arguments; it only forwards to the test below.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable on_procedure_argument_binding_17_(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return this.when_procedure_argument_binding_18_(env,
            globals);
        }

        /// <summary>
        /// Returns Globals.TRUE when the head of z18311's value is an m7926 form with exactly one
        /// element after its car, and Globals.FALSE in every other case. No bindings are added
        /// either way.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable when_procedure_argument_binding_18_(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            var head = env.lookupVariable(
                    SymbolTable2.z18311)
                .getHead();
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe
                = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // The matcher returns a frame on success and the empty stream on failure, and only
            // that reference comparison decides the result.
            if (this.parse_argument_links_19_(head, cframe, env, globals)
                != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
            return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
        }

        /// <summary>
        /// Uses wfeFunctorCheckExpression against m7926; a null return means no match. On a match
        /// the compound's cdr, the element list after its car, goes on to the arity check.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable parse_argument_links_19_(
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The assignment reuses exp for the checked expression. The cast assumes a non-null
            // return is a Compound.
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(
                exp,
                SymbolTable2.m7926
                )) != null)
                return this.when_single_argument_20_(
                    ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,
                    cframe,
                    env,
                    globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Accepts exactly one element. With nil (zero elements) or a cdr that is not nil (two or
        /// more), it returns the empty stream. Example: (m7926 x) passes, while (m7926) and (m7926
        /// x y) fail. On success the incoming frame is passed back unchanged.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable when_single_argument_20_(
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
                || exp.cdr != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return cframe;
        }

        /// <summary>
        /// Arity check and binding for closure id 1. An argument list with exactly one element
        /// produces a frame that binds z18109 to that element. Any other length returns the empty
        /// stream, which sends apply to its fallback.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable parse_argument_bindings_21_(
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // Requires a non-empty list whose cdr is nil, which means exactly one argument.
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
                    && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                cframe = cframe.addBinding(
                    new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
                        SymbolTable2.z18109,
                        exp.car));
                return cframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Body of closure id 1; forwards to the matcher below using the frame already holding
        /// z18109.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable on_truth_23_(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return this.when_truth_24_(env,
            globals);
        }

        /// <summary>
        /// Examines the head of the z18311 member of the argument bound to z18109. If it is a
        /// one-element m7926 form, this calls the value of z18985 with that z18311 member. If not,
        /// it rebuilds the member and stores it in z18311.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable when_truth_24_(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // getHead takes the first element of the stream that the_sexecuting produces; only
            // that element is matched.
            var head = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(
                    SymbolTable2.z18311,
                    env.lookupVariable(
                        SymbolTable2.z18109))
                .getHead();
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe
                = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable matched;
            if ((matched = this.parse_argument_links_25_(head, cframe, env, globals))
                != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                // The matched frame carries no bindings, since when_single_argument_26_ returns
                // the empty frame it was given, so adjoining it does not change which names
                // resolve.
                env = env.adjoin(
                    (Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead());
                return env.lookupVariable(
                        SymbolTable2.z18985)
                    .apply(
                        Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(
                            SymbolTable2.z18311,
                            env.lookupVariable(
                                SymbolTable2.z18109))
                        .crossCons(
                            (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,
                        globals);
            }
            // In the fallback path an empty frame is adjoined as well, so both paths call the
            // following code with the same environment depth.
            matched = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            env = env.adjoin(
                (Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead());
            // Nested calls, evaluated from the inside out: first the z18311 member of z18109. Then
            // the z18151 member of z18311's value is called on it. Finally the m8908 member of
            // z18109 is called on that result. The outcome is stored in z18311, and setVariable's
            // result is returned.
            return env.setVariable(
                SymbolTable2.z18311,
                Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(
                    SymbolTable2.m8908,
                    env.lookupVariable(
                        SymbolTable2.z18109))
                .apply(
                    Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(
                        SymbolTable2.z18151,
                        env.lookupVariable(
                            SymbolTable2.z18311))
                    .apply(
                        Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(
                            SymbolTable2.z18311,
                            env.lookupVariable(
                                SymbolTable2.z18109))
                        .crossCons(
                            (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,
                        globals)
                    .crossCons(
                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
                    (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,
                    globals));
        }

        /// <summary>
        /// Same m7926 functor check as parse_argument_links_19_, used by when_truth_24_.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable parse_argument_links_25_(
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(
                exp,
                SymbolTable2.m7926
                )) != null)
                return this.when_single_argument_26_(
                    ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,
                    cframe,
                    env,
                    globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Same one-element arity check as when_single_argument_20_: nil or a second element fails,
        /// and a single element returns the frame unchanged.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable when_single_argument_26_(
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
                || exp.cdr != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return cframe;
        }

        /// <summary>
        /// Arity check and binding for closure id 0, the same as parse_argument_bindings_21_:
        /// exactly one argument is bound to z18109, and any other count yields the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable parse_argument_bindings_27_(
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
                    && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                cframe = cframe.addBinding(
                    new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
                        SymbolTable2.z18109,
                        exp.car));
                return cframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Body of closure id 0; forwards to the first matcher stage below.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable on_falsehood_29_(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return this.when_falsehood_30_(env,
            globals);
        }

        /// <summary>
        /// Tries two patterns in order. If the head of z18311's value is a one-element m7926 form,
        /// the z18975 member of z18311 is called with the z18109 argument. Otherwise
        /// when_falsehood_otherwise_34_ tests the argument itself.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable when_falsehood_30_(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // This test reads z18311 directly, not the z18311 member of the argument as
            // when_truth_24_ does.
            var head = env.lookupVariable(
                    SymbolTable2.z18311)
                .getHead();
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe
                = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable matched;
            if ((matched = this.parse_argument_links_31_(head, cframe, env, globals))
                != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                env = env.adjoin(
                    (Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead());
                // The argument from z18109 is passed whole as a single-element list.
                return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(
                        SymbolTable2.z18975,
                        env.lookupVariable(
                            SymbolTable2.z18311))
                    .apply(
                        env.lookupVariable(
                            SymbolTable2.z18109)
                        .crossCons(
                            (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,
                        globals);
            }
            // An empty frame is adjoined before the second pattern is tried, so it sees the same
            // bindings as the first.
            matched = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            env = env.adjoin(
                (Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead());
            return this.when_falsehood_otherwise_34_(env, globals);
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable parse_argument_links_31_(
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(
                exp,
                SymbolTable2.m7926
                )) != null)
                return this.when_single_argument_32_(
                    ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,
                    cframe,
                    env,
                    globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable when_single_argument_32_(
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
                || exp.cdr != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return cframe;
        }

        /// <summary>
        /// Second stage for closure id 0. If the head of the z18109 argument is a one-element m7926
        /// form, the value of z18985 is called with that argument. Otherwise z18311 is replaced by
        /// the result of calling its own z18151 member on the argument.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable when_falsehood_otherwise_34_(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            var head = env.lookupVariable(
                    SymbolTable2.z18109)
                .getHead();
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe
                = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable matched;
            // The arity check on the m7926 form is the same one used in the other three matchers.
            if ((matched = this.parse_argument_links_35_(head, cframe, env, globals))
                != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                env = env.adjoin(
                    (Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead());
                return env.lookupVariable(
                        SymbolTable2.z18985)
                    .apply(
                        env.lookupVariable(
                            SymbolTable2.z18109)
                        .crossCons(
                            (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,
                        globals);
            }
            matched = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            env = env.adjoin(
                (Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead());
            // The z18151 member is read from the old z18311 value before setVariable replaces it.
            // setVariable's result is the return value.
            return env.setVariable(
                SymbolTable2.z18311,
                Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(
                    SymbolTable2.z18151,
                    env.lookupVariable(
                        SymbolTable2.z18311))
                .apply(
                    env.lookupVariable(
                        SymbolTable2.z18109)
                    .crossCons(
                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
                    (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,
                    globals));
        }

        /// <summary>
        /// Same m7926 functor check as the other parse_argument_links methods, used by
        /// when_falsehood_otherwise_34_.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable parse_argument_links_35_(
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(
                exp,
                SymbolTable2.m7926
                )) != null)
                return this.when_single_argument_36_(
                    ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,
                    cframe,
                    env,
                    globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Same one-element arity check: an empty list or a second element returns the empty
        /// stream, and one element returns the given frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable when_single_argument_36_(
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
                || exp.cdr != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return cframe;
        }

        /// <summary>
        /// Callback for the GenericPromise built in loop_on_commands. state holds [result stream,
        /// environment, globals] in that order. Label 0 takes the next tail of the stream and
        /// repeats the lazy step on it. Other labels return null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state,
        Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
        {
            var result = default(Zenletia.Kablok.Runtime.evaluator.streams.Flowable);
            switch (label)
            {
                case 0:
                    {
                        var foo = default(Zenletia.Kablok.Runtime.evaluator.streams.Flowable);
                        var x_catch64_ = default(Zenletia.Kablok.Runtime.evaluator.streams.Flowable);
                        try
                        {
                            // Taking the tail can run more of the command loop, so it sits in the
                            // same try/catch as on_procedure_argument_defn_5_. A thrown m8694
                            // exception is therefore turned into its contents on every lazy step,
                            // not only the first.
                            foo = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)state[
                                0]).tail();
                        }
                        catch (Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException c)
                        {
                            x_catch64_ = this.on_procedure_argument_defn_6_(
                                c, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[
                                    1],
                                    (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                        }
                        // A null x_catch64_ means tail() finished without a caught exception, so
                        // the tail goes through loop_on_commands to yield one more element.
                        if (x_catch64_ == null)
                            x_catch64_ = this.loop_on_commands(
                                foo,
                                (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],
                                (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                        result = x_catch64_;
                    }

                    break;
            }
            return result;
        }
        /// <summary>
        /// Chooses which body apply runs: 3 and 2 take no arguments, and 1 and 0 take exactly one.
        /// </summary>
        private int closureid = 0;
#region Constructors
        /// <summary>
        /// globals is not stored; apply and the callbacks receive it as a parameter on each call.
        /// </summary>
        public SymbolFunctor(
            int cid,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)

        {
            closureid = cid;
        }
#endregion
        /// <summary>
        /// Runs the body chosen by closureid against the closure's own environment, not the
        /// caller's. espresso holds either the new frame or the empty stream; the empty stream
        /// marks an argument mismatch and triggers the fallback at the end.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,
        Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            var result = default(Zenletia.Kablok.Runtime.evaluator.streams.Flowable);
            var espresso = default(Zenletia.Kablok.Runtime.evaluator.streams.Flowable);
            switch (closureid)
            {
                // Closure id 3: requires an empty argument list. It adjoins an empty frame and
                // runs inside_an_environment_11_.
                case 3:
                    if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    {
                        espresso = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        result = this.inside_an_environment_11_(
                            env.adjoin(
                                (Zenletia.Kablok.Runtime.evaluator.environments.Frame)espresso.getHead())
                            ,
                            globals);
                    }
                    else
                        espresso
                            = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
					
                // Closure id 2: requires an empty argument list and returns TRUE or FALSE from
                // on_procedure_argument_binding_17_.
                case 2:
                    if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    {
                        espresso = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        result = this.on_procedure_argument_binding_17_(
                            env.adjoin(
                                (Zenletia.Kablok.Runtime.evaluator.environments.Frame)espresso.getHead())
                            ,
                            globals);
                    }
                    else
                        espresso
                            = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
					
                // Closure id 1: one argument bound to z18109, then on_truth_23_.
                case 1:
                    espresso = this.parse_argument_bindings_21_(args, env, globals);
                    if (espresso != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        result = this.on_truth_23_(
                            env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)espresso
                                .getHead())
                            , globals);
                    break;
					
                // Closure id 0: one argument bound to z18109, then on_falsehood_29_.
                case 0:
                    espresso = this.parse_argument_bindings_27_(args, env, globals);
                    if (espresso != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        result = this.on_falsehood_29_(
                            env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)espresso
                                .getHead())
                            , globals);
                    break;
				
				}
            // Fallback when the arguments did not fit. If exp is the m7956 object itself (compared
            // by reference), the result is the empty stream. If exp is any other SymbolAtom, that
            // symbol is returned. Anything else throws OutOfTheLanguageException. Example: closure
            // id 2 called with one argument and exp a SymbolAtom returns exp.
            if (espresso == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                if (exp == SymbolTable2.m7956
                )
                    result
                        = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
                    result = exp;
                else
                    throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            return result;
        }
    }
}
