/*
 * Builds one program value in which a fixed table of declarations sits in front of the expression
 * that BuildExpression15 produces. Small factory lambdas fetch type values from the environment's
 * builtins. Each declaration pairs a name record with a return type and a vector of parameter
 * types, and Declare passes the three together to the list-star builtin. Vector turns its
 * arguments into a linked list and hands it to the vector builtin. BuildProgram7 then prepends the
 * declarations, in table order, onto the result of BuildExpression15.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;


namespace Zenletia.PHPCA.Expressions {
    public partial class ProgramBuilder : Zenletia.Kablok.Runtime.utils.FileBase {
        
        /// <summary>
        /// The env and globals it receives are passed to every builtin lookup and apply, including
        /// those inside Declare, Vector and BuildExpression15. The result depends on the builtins
        /// bound in env at call time.
        /// </summary>
        public Flowable BuildProgram7(Environment env, Globals globals) {
            // Unlike the other type factories, this one returns the variable's value as it is and
            // does not apply it. Every call to each factory does a new lookup, so a rebinding in
            // env between calls would show up in later declarations.
            Func<Flowable> resourceType = () => env.lookupVariable(BuiltinSymbols.TypeFileResource);
            // The builtin is applied with the empty compound as its argument list and a null
            // second argument. Nothing is cached, so each of the many integerType() calls in the
            // table runs this lookup and apply again.
            Func<Flowable> integerType = () => env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
            Func<Flowable> stringType = () => env.lookupVariable(BuiltinSymbols.StringSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
            Func<Flowable> booleanType = () => env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
            Func<Flowable> doubleType = () => env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
            Func<Flowable> objectType = () => env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
            Func<Flowable> arrayType = () => env.lookupVariable(BuiltinSymbols.ArraySymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
            Func<Flowable> voidType = () => env.lookupVariable(BuiltinSymbols.VoidSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);

            // Holds fifty declarations, built eagerly in array order before BuildExpression15
            // runs. Parameter vectors range from zero entries (m19210) to six entries (m19234 and
            // z119235). The table order is the order the declarations take in the final program.
            Flowable[] declarations = new Flowable[] {
                Declare(env, globals, (Sexp)SerializableRecord.z119187, integerType(), Vector(env, globals, resourceType(), integerType(), integerType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19188, booleanType(), Vector(env, globals, stringType(), integerType())),
                Declare(env, globals, (Sexp)SerializableRecord.z119189, booleanType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19190, integerType(), Vector(env, globals, stringType(), integerType())),
                Declare(env, globals, (Sexp)SerializableRecord.z119191, integerType(), Vector(env, globals, integerType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19192, integerType(), Vector(env, globals, resourceType())),
                Declare(env, globals, (Sexp)SerializableRecord.z119193, booleanType(), Vector(env, globals, stringType(), stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19194, booleanType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.z119195, booleanType(), Vector(env, globals, resourceType(), integerType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19196, integerType(), Vector(env, globals, resourceType())),
                Declare(env, globals, (Sexp)SerializableRecord.z119197, booleanType(), Vector(env, globals, stringType(), stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19198, voidType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.z119199, stringType(), Vector(env, globals, resourceType(), integerType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19200, arrayType(), Vector(env, globals, resourceType(), integerType(), stringType(), stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.z119201, stringType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19202, booleanType(), Vector(env, globals, stringType(), stringType(), integerType())),
                Declare(env, globals, (Sexp)SerializableRecord.z119203, doubleType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19204, doubleType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.z119205, doubleType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19206, booleanType(), Vector(env, globals, stringType(), objectType())),
                Declare(env, globals, (Sexp)SerializableRecord.z119207, booleanType(), Vector(env, globals, stringType(), objectType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19208, booleanType(), Vector(env, globals, stringType(), integerType())),
                Declare(env, globals, (Sexp)SerializableRecord.z119209, booleanType(), Vector(env, globals, stringType(), integerType(), integerType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19210, voidType(), Vector(env, globals)),
                Declare(env, globals, (Sexp)SerializableRecord.z119211, integerType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19212, integerType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.z119213, integerType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19214, integerType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.z119215, integerType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19216, integerType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.z119217, integerType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19218, integerType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.z119219, stringType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19220, booleanType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.z119221, booleanType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19222, booleanType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.z119223, booleanType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19224, booleanType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.z119225, booleanType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19226, booleanType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.z119227, booleanType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19228, arrayType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.z119229, arrayType(), Vector(env, globals, stringType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19230, stringType(), Vector(env, globals, stringType(), objectType(), objectType())),
                Declare(env, globals, (Sexp)SerializableRecord.z119231, stringType(), Vector(env, globals, stringType(), arrayType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19232, integerType(), Vector(env, globals, stringType(), objectType(), objectType())),
                Declare(env, globals, (Sexp)SerializableRecord.z119233, integerType(), Vector(env, globals, stringType(), arrayType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19234, integerType(), Vector(env, globals, stringType(), integerType(), integerType(), stringType(), doubleType(), objectType())),
                Declare(env, globals, (Sexp)SerializableRecord.z119235, integerType(), Vector(env, globals, stringType(), integerType(), integerType(), stringType(), doubleType(), objectType())),
                Declare(env, globals, (Sexp)SerializableRecord.m19236, integerType(), Vector(env, globals, stringType(), stringType()))
            };

            // Used as the innermost tail, so the declarations are consed in front of it and never
            // appended after it.
            Flowable program = BuildExpression15(env, globals);
            // Walking backwards keeps the table order. For declarations [d0, d1] and tail P, the
            // first pass gives d1 consed onto P and the second gives d0 consed onto that, so the
            // head is d0, then d1, then P. A forward loop would reverse the table.
            for (int i = declarations.Length - 1; i >= 0; i--) {
                // Each pass replaces program with the newly prepended value, which becomes the
                // tail for the next, earlier declaration.
                program = declarations[i].crossCons(program);
            }
            // If the table were empty, this would be exactly the value from BuildExpression15.
            return program;
        }

        /// <summary>
        /// Has no state of its own. All of its effects come from the list-star builtin as bound in
        /// env.
        /// </summary>
        private static Flowable Declare(Environment env, Globals globals, Sexp name, Flowable returnType, Flowable parameterTypes) {
            // Builds the argument list from the inside out: parameterTypes is consed onto nil,
            // then returnType in front, then name. That gives the three-element argument list
            // (name, returnType, parameterTypes) for list-star. The parameter vector is one single
            // argument here, not spliced in item by item.
            return env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(name.crossCons(returnType.crossCons(parameterTypes.crossCons((Flowable)Compound.nil))), (Flowable)null, globals);
        }

        /// <summary>
        /// The params array lets callers pass any number of type values, including none.
        /// </summary>
        private static Flowable Vector(Environment env, Globals globals, params Flowable[] items) {
            // With no items the loop never runs, so the vector builtin gets this empty list as its
            // whole argument list.
            Compound list = (Compound)Compound.nil;
            // Iterating from the last item down puts items[0] at the head. For items (a, b) the
            // list becomes b consed onto nil, then a consed in front, giving (a b).
            for (int i = items.Length - 1; i >= 0; i--) {
                // Each step prepends one item to the list built so far. The cast to Compound is
                // not needed because list already starts as a Compound.
                list = items[i].crossCons(list);
            }
            // The finished list is the argument list for the vector builtin, so each item becomes
            // one element of the resulting vector, in the original argument order.
            return env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(list, (Flowable)null, globals);
        }
    }
}
