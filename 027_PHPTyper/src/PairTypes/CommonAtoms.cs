/*
 * Keeps a fixed set of integer and string atoms in static fields, built once when the class is
 * first used, plus two compound slots that start as null and are never set anywhere in this class.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.given;
using ASTNode = Zenletia.Kablok.Runtime.utils.ASTNode;
using MatchableUnparser = Zenletia.Kablok.Runtime.utils.MatchableUnparser;
using SymbolTable = Zenletia.Kablok.Runtime.parser.SymbolTable;
using actinstance = Zenletia.Kablok.Runtime.evaluator.actinstance;
using Publicconstructor = Zenletia.Kablok.Runtime.desugar.sugartypesir.Publicconstructor;
using PublicconstructorVar = Zenletia.Kablok.Runtime.desugar.sugartypesir.PublicconstructorVar;
using L1List = Zenletia.Kablok.Runtime.desugar.sugartypesir.L1List;
using Sexp = Zenletia.Kablok.Runtime.parser.sexpressions.Sexp;
using BooleanAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.BooleanAtom;
using SymbolAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom;
using InternalSymbolAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.InternalSymbolAtom;
using IntegerAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom;
using DecimalAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.DecimalAtom;
using StringAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom;
using Cons = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Cons;
using Compound = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound;
using Flowable = Zenletia.Kablok.Runtime.evaluator.streams.Flowable;
using KStream = Zenletia.Kablok.Runtime.evaluator.streams.KStream;
using Binding = Zenletia.Kablok.Runtime.evaluator.environments.Binding;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Frame = Zenletia.Kablok.Runtime.evaluator.environments.Frame;
using Property = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.Property;
using Arity = Zenletia.Kablok.Runtime.evaluator.environments.Arity;
using UnknownArityException = Zenletia.Kablok.Runtime.evaluator.environments.UnknownArityException;
using ArityVerifier = Zenletia.Kablok.Runtime.evaluator.environments.ArityVerifier;
using VerifyResult = Zenletia.Kablok.Runtime.evaluator.environments.VerifyResult;
using DynamicFunction = Zenletia.Kablok.Runtime.evaluator.streams.DynamicFunction;
using GenericInternalFunction = Zenletia.Kablok.Runtime.utils.GenericInternalFunction;
using Callcc = Zenletia.Kablok.Runtime.evaluator.streams.continuations.Callcc;
using Dynamicwind = Zenletia.Kablok.Runtime.evaluator.streams.continuations.Dynamicwind;
using Continuation = Zenletia.Kablok.Runtime.evaluator.streams.continuations.Continuation;
using UnknownVariableException = Zenletia.Kablok.Runtime.exceptions.UnknownVariableException;
using UnknownErrorException = Zenletia.Kablok.Runtime.exceptions.UnknownErrorException;
using ArgumentException = Zenletia.Kablok.Runtime.exceptions.ArgumentException;
using RuntimeException = Zenletia.Kablok.Runtime.exceptions.RuntimeException;
using Evaluator = Zenletia.Kablok.Runtime.evaluator.Evaluator;
using evalInfo = Zenletia.Kablok.Runtime.evaluator.evalInfo;
using Evaluable = Zenletia.Kablok.Runtime.evaluator.Evaluable;
using Globals = Zenletia.Kablok.Runtime.evaluator.Globals;
using Corefuncs = Zenletia.Kablok.Runtime.evaluator.Corefuncs;
using AnnotationAPI = Zenletia.Kablok.Runtime.evaluator.AnnotationAPI;
using PrimitiveFunction = Zenletia.Kablok.Runtime.evaluator.PrimitiveFunction;
using PrimitiveProcedure = Zenletia.Kablok.Runtime.evaluator.PrimitiveProcedure;

namespace PHPTyper.PairTypes
{
    /// <summary>
    /// All members are static, so marking the class serializable or creating an instance carries no
    /// data, because static fields are not part of an instance's serialized state.
    /// </summary>
    [Serializable()]
    public class CommonAtoms
    {
        /// <summary>
        /// The empty constructor only allows instances to exist; the static fields below are
        /// initialized independently of any instance.
        /// </summary>
        public CommonAtoms() {
        }
        /// <summary>
        /// These fields are public and not readonly, so any code may replace an atom, and every
        /// later reader in the process then sees the replacement instead of the value built here.
        /// </summary>
        public static IntegerAtom ZeroAtom = new IntegerAtom(0);
        public static IntegerAtom OneAtom = new IntegerAtom(1);
        public static StringAtom SpaceAtom = new StringAtom(@" ");
        public static StringAtom EmptyStringAtom = new StringAtom(@"");
        /// <summary>
        /// The spaces are part of the atom text: TypeOfPrefixAtom ends with one and IsSeparatorAtom
        /// has one on each side. Joining "TypeOf ", a name, " Is " and a second name in that order
        /// gives spaced words with no SpaceAtom needed between them.
        /// </summary>
        public static StringAtom TypeOfPrefixAtom = new StringAtom(@"TypeOf ");
        public static StringAtom IsSeparatorAtom = new StringAtom(@" Is ");

        /// <summary>
        /// Both compound slots start as null and nothing in this class assigns them, so a reader
        /// must handle null. Being static, they are shared across the whole process rather than
        /// held per instance.
        /// </summary>
        public static Compound PendingCompound = null;
        public static Compound DeferredCompound = null;            
        
    }
}
