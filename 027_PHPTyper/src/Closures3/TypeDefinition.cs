/*
 * Defines the scope type constructor: a TypeConstructor named by ArrowDoubleStar whose instances
 * have type Scope and are built from a frame and a parent scope. match checks the two arguments
 * and binds them as Local and Parent. execbody fills the instance environment with an Owner name,
 * two segments and the member closures from RuleClosure and its sibling closure classes. The
 * RuleClosure bodies read Local, Parent and Owner from that environment and send messages to the
 * parent's members, so the scopes form a chain.
 */
using System;
using Var = Zenletia.Kablok.Runtime.parser.sexpressions.Sexp;
using VarCons = Zenletia.Kablok.Runtime.evaluator.streams.Flowable;
using D = Zenletia.Kablok.Runtime.parser.sexpressions.Sexp;
using DC = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound;
using DA = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.Atom;
using DCA = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CompoundAtom;
using DSA = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom;
using DLA = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.LiteralAtom;
using DQA = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.QuotedAtom;
using BX = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.BinderAtom;
using Frame = Zenletia.Kablok.Runtime.evaluator.streams.Flowable;
using Env = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using GlobalEnv = Zenletia.Kablok.Runtime.evaluator.Globals;
using FrameV = Zenletia.Kablok.Runtime.evaluator.environments.Frame;
using Binding = Zenletia.Kablok.Runtime.evaluator.environments.Binding;
using PFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame;
using IFInt = Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction;
using KEmpty = Zenletia.Kablok.Runtime.evaluator.streams.KStream;
using KFlow = Zenletia.Kablok.Runtime.evaluator.streams.Flowable;
using UserThrownKablokException = Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException;
using OutExc = Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException;
using AMHelper = Zenletia.Kablok.Runtime.matcher.AMHelper;
using MUtils = Zenletia.Kablok.Runtime.matcher.MUtils;
using TypeConstructor = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor;
using System.Dynamic;
using ClosureAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures3
{
    [Serializable()]
    public class TypeDefinition : TypeConstructor
    {

        /// <summary>
        /// Registers a new constructor under functor in env; building it also defines Scope in that
        /// same env through the constructor.
        /// </summary>
        public static Frame DefineTypeConstructor(DSA functor, Env env, GlobalEnv globals) { 
         return env.defineVariable(functor, new TypeDefinition(env,globals));}
         

        /// <summary>
        /// Owner starts as the empty string atom until SetOwner replaces it. LetterTypeModifier and
        /// GlobalVars each get their own segment from a separate Segment() call. The ids passed to
        /// each closure class select the body inside that class, so the same id in different
        /// classes gives a different member.
        /// </summary>
        public override void execbody (Env env, GlobalEnv globals) { 
        env.defineVariable(SymbolNames.Owner,LiteralAtoms.EmptyStringAtom); 
        env.defineVariable(SymbolNames.SetOwner, new RuleClosure(0,env,globals)); 
        env.defineVariable(SymbolNames.FullOwner, new RuleClosure(1,env,globals)); 
        env.defineVariable(SymbolNames.LetterTypeModifier,
          env.lookupVariable(SymbolNames.Segment).
          apply(DC.nil,null,globals)); 
        env.defineVariable(SymbolNames.GlobalVars,
          env.lookupVariable(SymbolNames.Segment).
          apply(DC.nil,null,globals)); 
        env.defineVariable(SymbolNames.RecordLocal, new RuleClosure(2,env,globals)); 
        env.defineVariable(SymbolNames.SetParent, new RuleClosure(3,env,globals)); 
        env.defineVariable(SymbolNames.IsLocallyBound, new RelationClosure(0,env,globals)); 
        env.defineVariable(SymbolNames.ConvertClass, new RelationClosure(1,env,globals)); 
        env.defineVariable(SymbolNames.ConvertClass, new RelationClosure(2,env,globals)); 
        env.defineVariable(SymbolNames.ExternalBound, new RelationClosure(3,env,globals)); 
        env.defineVariable(SymbolNames.IsBound, new TypeRuleClosure(0,env,globals)); 
        env.defineVariable(SymbolNames.IsFree, new TypeRuleClosure(1,env,globals)); 
        env.defineVariable(SymbolNames.BoundTo, new TypeRuleClosure(2,env,globals)); 
        env.defineVariable(SymbolNames.BoundTo, new TypeRuleClosure(3,env,globals)); 
        env.defineVariable(SymbolNames.BoundTo, new RuleClosure2(0,env,globals)); 
        env.defineVariable(SymbolNames.BoundTo, new RuleClosure2(1,env,globals)); 
        env.defineVariable(SymbolNames.BoundTo, new RuleClosure2(2,env,globals)); 
        env.defineVariable(SymbolNames.IsPrimitive, new RuleClosure2(3,env,globals)); 
        env.defineVariable(SymbolNames.AddBinding, new SpecialFormClosure(0,env,globals)); 
        env.defineVariable(SymbolNames.UpdateBinding, new SpecialFormClosure(1,env,globals)); 
        env.defineVariable(SymbolNames.UpdateBindingBang, new SpecialFormClosure(2,env,globals)); 
        env.defineVariable(SymbolNames.AddGlobalBinding, new SpecialFormClosure(3,env,globals)); 
        env.defineVariable(SymbolNames.AddBindingsPlain, new SolverClosure(0,env,globals)); 
        env.defineVariable(SymbolNames.AddGlobalBindingsBang, new SolverClosure(1,env,globals)); 
        env.defineVariable(SymbolNames.Restore, new SolverClosure(2,env,globals)); 
        env.defineVariable(SymbolNames.Clear, new SolverClosure(3,env,globals)); 
        env.defineVariable(SymbolNames.ToStringName, new SyntaxClosure(0,env,globals)); 
        env.defineVariable(SymbolNames.ToStringNl, new SyntaxClosure(1,env,globals)); 
        env.defineVariable(SymbolNames.Clone, new SyntaxClosure(2,env,globals)); 
        env.defineVariable(SymbolNames.StoreTypeModif, new SyntaxClosure(3,env,globals)); 
        env.defineVariable(SymbolNames.GetTypeModif, new PatternClosure(0,env,globals)); 
        env.defineVariable(SymbolNames.AddGlobalVar, new PatternClosure(1,env,globals)); 
        env.defineVariable(SymbolNames.IsGlobalVar, new PatternClosure(2,env,globals)); 
        env.defineVariable(SymbolNames.ToVbClassTable, new PatternClosure(4,env,globals)); 
        }


        /// <summary>
        /// Requires exactly two arguments. The first must have type Frame and becomes Local, and
        /// the second must have type Scope and becomes Parent. Any other count or a failed type
        /// check gives the empty stream. RuleClosure label 184 builds scopes in this shape from p
        /// and the old parent.
        /// </summary>
        public override Frame match(DC exp, Env env, GlobalEnv globals) {
            FrameV frame = PFrame.nil;
            if (exp.Length()==2) {
             if (AMHelper.isType( SymbolNames.Frame, exp.car,
                                     env,globals))
                  frame = frame.addBinding(new Binding(SymbolNames.Local, exp.car));
              else return KEmpty.theEmptyStream; 
            exp = exp.cdr;
             if (AMHelper.isType( SymbolNames.Scope, exp.car,
                                     env,globals))
                  frame = frame.addBinding(new Binding(SymbolNames.Parent, exp.car));
              else return KEmpty.theEmptyStream; 
            exp = exp.cdr;
             return frame;
            } 
            return KEmpty.theEmptyStream; 
        }

         /// <summary>
         /// The constructor is named ArrowDoubleStar and its instances have type Scope. It also
         /// defines Scope in e as itself, so that name in e refers to this constructor.
         /// </summary>
         public TypeDefinition(Env e, GlobalEnv g) : base(SymbolNames.ArrowDoubleStar) {
          env = e;
          globals=g;          type = SymbolNames.Scope;
          e.defineVariable(SymbolNames.Scope,this);
         }
    }
}
