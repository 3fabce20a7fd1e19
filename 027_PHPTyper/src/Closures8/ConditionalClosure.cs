/*
 * Runs the generated branches of a source conditional as one closure type whose integer identifier
 * picks the branch body in apply. Each branch first matches the argument list into a frame,
 * adjoins that frame to the captured environment, then reads or writes the shared slot z18311 and
 * returns the value held in z17997. The condition branch calls the function stored in m8330 and
 * feeds every resulting solution back through call. Call routes label 1 and then label 0 to the
 * two reduction steps, so a false condition triggers a second closure run before its results are
 * checked again.
 */
namespace PHPTyper.Closures8 {
    using System;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.primitives;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.matcher.primitives;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.inform;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.parser.adapters;
    using Tables = Zenletia.Kablok.Runtime.evaluator.PackageValues;
    
    /// <summary>
    /// Implements machine-generated closure that represents the 
    /// branches of a conditional in the source program
    /// </summary>
    [Serializable()]
    public class ConditionalClosure: ClosureAtom {

        /// <summary>
        /// Selects the branch body in apply; set once by the constructor, with cases for 0 to 3.
        /// </summary>
        private int closureid = 0;

        /// <summary>
        /// General constructor
        /// </summary>
        /// <param name="cid">Identifier of the branch handled by this closure</param>
        /// <param name="env">Outer scope for the code defined in this closure</param>
        /// <param name="globals">Global evaluation state</param>
        public ConditionalClosure(int cid, Environment env, Globals globals): base(env) { this.closureid = cid; }

        /// <summary>
        /// Dispatches the application of the closure according to its identifier
        /// </summary>
        /// <param name="args">Compound object representing the formal parameters in the application of the closure</param>
        /// <param name="exp">Flow representing the continuation after the call of the closure</param>
        /// <returns>Result flow of the application of the closure</returns>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable matching = null;
            // Each case either yields a one-frame match and evaluates its body in env extended by
            // that frame, or leaves matching as the empty stream to signal an argument mismatch.
            switch (closureid)
            {
                case 3: 
        			// Branches 3 and 2 accept only an empty argument list; for example, one
        			// argument gives the empty stream and falls through to the mismatch handling
        			// below.
        			if (args == Compound.nil) 
        			{
        				matching = PairFrame.nil;
        				result = ExecuteAssignedClause(env.adjoin(matching.getHead()),globals);
        			}
        			else matching = KStream.theEmptyStream;
        			break;
                case 2: 
        			if (args == Compound.nil) 
        			{
        				matching = PairFrame.nil;
        				result = ExecuteDefaultClause(env.adjoin(matching.getHead()),globals);
        			}
        			else matching = KStream.theEmptyStream;
        			break;
                case 1: 
        			matching = BindSingleCondition(args,env,globals);
        			if (matching != KStream.theEmptyStream)
        				result = ApplyBranchOnCondition(env.adjoin(matching.getHead()),globals);
        			break;
                case 0: 
        			matching = BindSingleValue(args,env,globals);
        			if (matching != KStream.theEmptyStream)
        				result = StoreValueAndReturn(env.adjoin(matching.getHead()),globals);
        			break;

            }
            // On a mismatch the continuation decides the outcome: the m7956 symbol yields no
            // solutions, any other symbol is returned as is, and a non-symbol continuation aborts
            // with OutOfTheLanguageException.
            if (matching == KStream.theEmptyStream)
                if (exp == SymbolTable2.m7956) 
        			result = KStream.theEmptyStream;
        		else if (exp is SymbolAtom) 
        			result = exp; 
             	else 
                	throw new OutOfTheLanguageException(exp);
            return result;
        }

        public Flowable ExecuteAssignedClause(Environment env, Globals globals)
        {
            // Runs closure z18031 with no arguments against the current z18311 value and stores
            // the result back in z18311; forceAllSolutions evaluates the assignment before z17997
            // is read.
            env.setVariable(SymbolTable2.z18311,MUtils.the_sexecuting((Closure)SymbolTable2.z18031,(SexpObject)env.lookupVariable(SymbolTable2.z18311)).apply(Compound.nil,null,globals)).forceAllSolutions();
            return env.lookupVariable(SymbolTable2.z17997);
        }
        public Flowable ExecuteDefaultClause(Environment env, Globals globals)
        {
            // Same steps as ExecuteAssignedClause, but with closure m8148.
            env.setVariable(SymbolTable2.z18311,MUtils.the_sexecuting((Closure)SymbolTable2.m8148,(SexpObject)env.lookupVariable(SymbolTable2.z18311)).apply(Compound.nil,null,globals)).forceAllSolutions();
            return env.lookupVariable(SymbolTable2.z17997);
        }
        public Flowable BindSingleCondition(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
			// Matches exactly one argument: a list (x) binds z18109 to x only if x passes the
			// z17993 type test, while zero or two arguments, or a failed test, give the empty
			// stream.
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				if (AMHelper.isType(SymbolTable2.z17993,exp.car,env,globals)) result = result.addBinding(new Binding(SymbolTable2.z18109,exp.car)); else return KStream.theEmptyStream;
				return  result;
			} else return KStream.theEmptyStream;
        }
        public Flowable ApplyBranchOnCondition(Environment env, Globals globals)
        {
            // Calls the m8330 function with the two-element list of the z17997 value followed by
            // the z18109 value, built from the tail by crossCons.
            Flowable cond_xp = env.lookupVariable(SymbolTable2.m8330).apply(env.lookupVariable(SymbolTable2.z17997).crossCons(env.lookupVariable(SymbolTable2.z18109).crossCons(Compound.nil)),null,globals);
            // Each solution goes to call with label 1, which is ReduceFalseCondition, and env and
            // globals travel in the state array.
            return cond_xp.flatmap(new GenericInternalFunction(this, 1,new object[] {env,globals}));
        }
        public Flowable ReduceFalseCondition(Sexp arg, Environment env, Globals globals)
        {
            // A symbolic result cannot be decided, so evaluation stops with an error instead of
            // choosing a branch.
            if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
            if (arg == Globals.FALSE)
            {
                // Only for FALSE: runs closure z17943 on the z18311 value with the bound condition
                // as its sole argument, then checks each solution through label 0.
                Flowable cond_xp = MUtils.the_sexecuting((Closure)SymbolTable2.z17943,(SexpObject)env.lookupVariable(SymbolTable2.z18311)).apply(env.lookupVariable(SymbolTable2.z18109).crossCons(Compound.nil),null,globals);
                return cond_xp.flatmap(new GenericInternalFunction(this, 0,new object[] {env,globals}));
            }
            // Any non-false constant passes through unchanged.
            return arg;
        }
        public Flowable ReduceConstantCondition(Sexp arg, Environment env, Globals globals)
        {
            // Applies the same symbolic check to the solutions of the second run; constants are
            // returned as received.
            if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
            if (arg == Globals.FALSE)  return Globals.FALSE;
            return arg;
        }
        public Flowable BindSingleValue(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
			// Unlike BindSingleCondition there is no type test, so any single argument is bound to
			// m8896.
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				result = result.addBinding(new Binding(SymbolTable2.m8896,exp.car));
				return result;
			} else return KStream.theEmptyStream;
        }
        public Flowable StoreValueAndReturn(Environment env, Globals globals)
        {
            // Copies the bound value into z18311 and forces the assignment before z17997 is read.
            env.setVariable(SymbolTable2.z18311,env.lookupVariable(SymbolTable2.m8896)).forceAllSolutions();
            return env.lookupVariable(SymbolTable2.z17997);
        }

        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable result = null;
            // Labels match the GenericInternalFunction tags: 1 comes from ApplyBranchOnCondition
            // and 0 from ReduceFalseCondition, and state holds env and then globals.
            switch (label)
            {
                case 0: result = this.ReduceConstantCondition(arg,(Environment)state[0],(Globals)state[1]); break;
                case 1: result = this.ReduceFalseCondition(arg,(Environment)state[0],(Globals)state[1]); break;

            }
            return result;
        }
    }
}
