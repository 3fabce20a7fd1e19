/*
 * Registers a type constructor that fills an environment with a fixed set of named values and
 * closures, and defines two closure classes that dispatch on a numeric id. TypeDefinition.Install
 * binds a new instance under the given functor, and the constructor also binds it under
 * Symbols2.m16786. When its body runs, execbody calls DefineCoreVariables, which calls
 * DefineLocalVariables, which calls DefineInitialVariables, so names are defined innermost first
 * and then overwritten with their starting values. In BindingClosure and IterationClosure, apply
 * picks a pattern and a body from the id given at construction; a pattern returns either a Frame
 * of bindings, which is adjoined to the closure's env before the body runs, or theEmptyStream, in
 * which case apply falls back on its exp argument.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__uzqft_mtq {
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;
    using System;
    
    
    [System.Serializable()]
    public class TypeDefinition : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor {
        
        /// <summary>
        /// Creates a TypeDefinition over env and binds it to functor; the constructor has already
        /// bound the same instance under m16786 in that env, so after Install it is reachable under
        /// both names, which coincide if functor is m16786.
        /// </summary>
        public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable Install(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.defineVariable(functor, new TypeDefinition(env, globals));
        }
        
        public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Looks up z116715, the name match binds to the first of its two elements, hands it
            // with Symbols2.z116131 to MUtils.the_sexecuting, and applies the result to a
            // one-element list holding the value of z116717; all solutions are forced so this call
            // finishes before DefineCoreVariables runs.
            MUtils.the_sexecuting(Symbols2.z116131, env.lookupVariable(Symbols2.z116715)).apply(env.lookupVariable(Symbols2.z116717).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
            DefineCoreVariables(env, globals).forceAllSolutions();
            // These overwrite the nil placeholders that DefineLocalVariables gave m16096 and
            // z116097, so after execbody they hold ZeroInteger and ArraySuffix.
            env.setVariable(Symbols2.m16096, TypeNameAtoms.ZeroInteger).forceAllSolutions();
            env.setVariable(Symbols2.z116097, TypeNameAtoms.ArraySuffix).forceAllSolutions();
            // m16148 and m16154 get RuleClosure instances with ids 0 and 1 over the same env;
            // unlike the steps above, the results of these two defineVariable calls are not
            // forced.
            env.defineVariable(Symbols2.m16148, new RuleClosure(0, env, globals));
            env.defineVariable(Symbols2.m16154, new RuleClosure(1, env, globals));
        }
        
        /// <summary>
        /// Runs the whole definition chain, then assigns starting values over some of the names it
        /// defined: z116089 takes the current value of z116143, m16098 becomes MinusOneInteger,
        /// z116099 the EmptyString, and z116125, first bound to FactClosure id 0, is replaced with
        /// Globals.FALSE.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineCoreVariables(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // DefineLocalVariables and the call it makes define every name that the sets below
            // assign, so they must run first.
            this.DefineLocalVariables(env, globals).forceAllSolutions();
            env.setVariable(Symbols2.z116089, env.lookupVariable(Symbols2.z116143)).forceAllSolutions();
            env.setVariable(Symbols2.m16098, TypeNameAtoms.MinusOneInteger).forceAllSolutions();
            env.setVariable(Symbols2.z116099, TypeNameAtoms.EmptyString).forceAllSolutions();
            // This last set is returned unforced; execbody forces it.
            return env.setVariable(Symbols2.z116125, Globals.FALSE);
        }
        
        /// <summary>
        /// Defines five names, m16096 to m16100, as nil placeholders, copies the value of m16102
        /// into z116101, stores in z116103 the result of calling m16104 with no arguments, and
        /// binds GoalClosure ids 1, 2 and 4 and FactClosure ids 0, 2 and 3 to their names.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineLocalVariables(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Runs DefineInitialVariables first so its two names exist before the ones below.
            this.DefineInitialVariables(env, globals).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(Symbols2.m16096, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(Symbols2.z116097, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(Symbols2.m16098, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(Symbols2.z116099, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(Symbols2.m16100, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(Symbols2.z116101, env.lookupVariable(Symbols2.m16102)))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(Symbols2.z116103, env.lookupVariable(Symbols2.m16104).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals)))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(Symbols2.z116105, new GoalClosure(1, env, globals)))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(Symbols2.m16110, new GoalClosure(2, env, globals)))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(Symbols2.z116117, new GoalClosure(4, env, globals)))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(Symbols2.z116125, new FactClosure(0, env, globals)))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(Symbols2.z116131, new FactClosure(2, env, globals)))).forceAllSolutions();
            // The final define is returned unforced; DefineCoreVariables forces it.
            return env.defineVariable(Symbols2.m16136, new FactClosure(3, env, globals));
        }
        
        /// <summary>
        /// Innermost step of the chain: defines z116089 as nil, which DefineCoreVariables later
        /// overwrites with the value of z116143, and binds m16090 to GoalClosure id 0.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineInitialVariables(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(Symbols2.z116089, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))).forceAllSolutions();
            return env.defineVariable(Symbols2.m16090, new GoalClosure(0, env, globals));
        }
        
        /// <summary>
        /// Accepts only a two-element list: for (a b), z116715 is bound to a and m16716 to b in a
        /// fresh Frame, and the Frame itself is returned; a list of one or three elements yields
        /// theEmptyStream, meaning no match.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp.Length() == 2)) {
                frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols2.z116715, exp.car));
                exp = exp.cdr;
                frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols2.m16716, exp.car));
                exp = exp.cdr;
                return frame;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Passes Symbols2.m16764 to the TypeConstructor base, records env and globals, and sets
        /// type to m16786.
        /// </summary>
        public TypeDefinition(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) : 
                base(Symbols2.m16764) {
            this.env = e;
            this.globals = g;
            this.type = Symbols2.m16786;
            // Binding the instance in e here means that constructing one already names it under
            // m16786, even without Install.
            e.defineVariable(Symbols2.m16786, this);
        }
    }
    
    /// <summary>
    /// Behaviour is fixed by the constructor's id: id 1 checks its single argument against type
    /// z116161 before calling z116703, while id 0 accepts any single argument and calls z116651.
    /// </summary>
    [System.Serializable()]
    public class BindingClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        
        /// <summary>
        /// Matches when args is a list of exactly one element that AMHelper.isType accepts as
        /// z116161, and binds that element to z116159; an empty list, two or more elements, or an
        /// element of another type gives theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArg(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                        && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) 
                        && Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols2.z116161, exp.car, env, globals))) {
                frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols2.z116159, exp.car));
                return frame;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Calls z116703 with no arguments, looked up in the env that apply has extended with the
        /// z116159 binding; the matched argument is not passed to it directly.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyTail(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(Symbols2.z116703).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
        }
        
        /// <summary>
        /// Same shape test as MatchSingleArg but without the type check: (x) binds z116153 to x,
        /// while () or (x y) yields theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOneArg(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                        && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols2.z116153, exp.car));
                return frame;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Calls z116651 with no arguments, looked up in the env that holds the z116153 binding.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyHead(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(Symbols2.z116651).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
        }
        
        /// <summary>
        /// Selects the case in apply; an id other than 0 or 1 matches no case and leaves frame
        /// null, so apply returns null without reaching the fallback.
        /// </summary>
        private int closureid = 0;
        
        public BindingClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : 
                base(env) {
            this.closureid = cid;
        }
        
        /// <summary>
        /// Runs the pattern for this id and, on a match, adjoins the Frame at the head of its
        /// result to the closure's env and runs the body there; exp is consulted only when the
        /// pattern fails.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable frame = null;
            switch (this.closureid) {
                case 1:
                    frame = this.MatchSingleArg(args, env, globals);
                    if ((frame != KStream.theEmptyStream)) {
                        result = this.ApplyTail(env.adjoin((Frame)frame.getHead()), globals);
                    }
                    break;
                case 0:
                    frame = this.MatchOneArg(args, env, globals);
                    if ((frame != KStream.theEmptyStream)) {
                        result = this.ApplyHead(env.adjoin((Frame)frame.getHead()), globals);
                    }
                    break;
            }
            // Fallback when the pattern failed: exp identical to Symbols2.z116785 turns the
            // failure into theEmptyStream, any other SymbolAtom is returned as the result, and
            // anything else throws OutOfTheLanguageException; for example, id 0 called with two
            // arguments and a non-symbol exp throws.
            if ((frame == KStream.theEmptyStream)) {
                // The object casts make this a reference comparison, so only that very instance
                // counts.
                if (((object)exp == (object)Symbols2.z116785)) {
                    result = KStream.theEmptyStream;
                }
                else {
                    if ((exp is SymbolAtom)) {
                        result = exp;
                    }
                    else {
                        throw new OutOfTheLanguageException(exp);
                    }
                }
            }
            return result;
        }
    }
    
    /// <summary>
    /// Has four ids: 0 and 1 take no arguments, with 0 building a fresh id-1 closure and applying
    /// it and 1 running RunLoop, while 2 and 3 each take exactly one argument.
    /// </summary>
    [System.Serializable()]
    public class IterationClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        
        /// <summary>
        /// Continuation entry for the two labels that RunLoop hands to ifinternalfunction: 1507
        /// yields the value of z116113 as it stands, and 1508 recomputes m16100; any other label
        /// returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label) {
                case 1507:
                    result = env.lookupVariable(Symbols2.z116113);
                    break;
                case 1508:
                    // Calls z116105, the name DefineLocalVariables binds to GoalClosure id 1, with
                    // no arguments, passes its result as the single argument of m16128, and stores
                    // that result in m16100; the stream from setVariable becomes the result.
                    result = env.setVariable(Symbols2.m16100, env.lookupVariable(Symbols2.m16128).apply(env.lookupVariable(Symbols2.z116105).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals));
                    break;
            }
            return result;
        }
        
        /// <summary>
        /// Shape test for id 3: matches exactly one argument and binds it to m16140; () or two or
        /// more arguments give theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                        && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols2.m16140, exp.car));
                return frame;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Stores the matched argument, bound as m16140 in the adjoined env, into z116103 with
        /// setVariable and returns that call's stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFromSingle(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.setVariable(Symbols2.z116103, env.lookupVariable(Symbols2.m16140));
        }
        
        /// <summary>
        /// Shape test for id 2: matches one argument and binds it to z116135, which the body never
        /// reads.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                        && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols2.z116135, exp.car));
                return frame;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// The body for id 2 ignores its binding and returns Compound.nil, so a call with one
        /// argument of any value yields nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnNil(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
        }
        
        /// <summary>
        /// Builds a new IterationClosure with id 1 over the adjoined env and applies it to
        /// Compound.nil, which always passes case 1's nil test and so runs RunLoop.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StartLoop(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return new IterationClosure(1, env, globals).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
        }
        
        /// <summary>
        /// Binds z116113 to the current value of m16100, then calls m16094 with that value as its
        /// only argument.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunLoop(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(Symbols2.z116113, env.lookupVariable(Symbols2.m16100)))).forceAllSolutions();
            // flatmap passes the solutions from m16094 to an ifinternalfunction built with labels
            // 1508 and 1507 and this closure, which routes the continuation back into ifmethod
            // with the same env and globals.
            return env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.z116113).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1508, 1507, this, env, globals));
        }
        
        /// <summary>
        /// Selects the case in apply; an id outside 0 to 3 leaves frame null, so apply returns
        /// null.
        /// </summary>
        private int closureid = 0;
        
        public IterationClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : 
                base(env) {
            this.closureid = cid;
        }
        
        /// <summary>
        /// Ids 0 and 1 accept only an empty list and adjoin an empty PairFrame before running
        /// StartLoop or RunLoop, while ids 2 and 3 use their one-argument matchers; for example, id
        /// 0 called with () runs StartLoop, which applies a new id-1 closure to (), which runs
        /// RunLoop.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable frame = null;
            switch (this.closureid) {
                case 1:
                    if ((args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                        frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        result = this.RunLoop(env.adjoin((Frame)frame.getHead()), globals);
                    }
                    else {
                        frame = KStream.theEmptyStream;
                    }
                    break;
                case 3:
                    frame = this.MatchSingleBinding(args, env, globals);
                    if ((frame != KStream.theEmptyStream)) {
                        result = this.BindFromSingle(env.adjoin((Frame)frame.getHead()), globals);
                    }
                    break;
                case 2:
                    frame = this.MatchBinding(args, env, globals);
                    if ((frame != KStream.theEmptyStream)) {
                        result = this.ReturnNil(env.adjoin((Frame)frame.getHead()), globals);
                    }
                    break;
                case 0:
                    if ((args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                        frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        result = this.StartLoop(env.adjoin((Frame)frame.getHead()), globals);
                    }
                    else {
                        frame = KStream.theEmptyStream;
                    }
                    break;
            }
            // Same fallback as BindingClosure.apply: z116785 means plain failure, a SymbolAtom exp
            // is passed back, and any other exp throws.
            if ((frame == KStream.theEmptyStream)) {
                if (((object)exp == (object)Symbols2.z116785)) {
                    result = KStream.theEmptyStream;
                }
                else {
                    if ((exp is SymbolAtom)) {
                        result = exp;
                    }
                    else {
                        throw new OutOfTheLanguageException(exp);
                    }
                }
            }
            return result;
        }
    }
}
