/*
 * Builds a type constructor that accepts any argument list and binds all of it, as one segment, to
 * Symbols.z112775. Construction registers the object under Symbols.z113927. execbody installs
 * PatternRuleAtom closures and m12792 instances under several names.
 */
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq
{
    [Serializable()]
    public class SequenceTypeConstructor :  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor
    {
        
        /// <summary>
        /// Adds a binding under functor, alongside the Symbols.z113927 binding the constructor
        /// makes.
        /// </summary>
        public static Flowable DefineSequenceType(SymbolAtom functor,  Environment env,  Globals globals)
        {
            return env.defineVariable(functor, new SequenceTypeConstructor (env, globals)) ;
        }
        
        /// <summary>
        /// Symbols.z112779 gets three successive definitions, in this order: PatternRuleAtom ids 1
        /// and 3, then an m12792 instance with id 0.
        /// </summary>
        public override void execbody( Environment env,  Globals globals)
        {
            env.defineVariable(((SymbolAtom)(Symbols.m12534)), new PatternRuleAtom (0, env, globals));
            env.defineVariable(((SymbolAtom)(Symbols.z112779)), new PatternRuleAtom (1, env, globals));
            env.defineVariable(((SymbolAtom)(Symbols.z112779)), new PatternRuleAtom (3, env, globals));
            env.defineVariable(((SymbolAtom)(Symbols.z112779)), new m12792 (0, env, globals));
            env.defineVariable(((SymbolAtom)(Symbols.m12538)), new m12792 (1, env, globals));
            env.defineVariable(((SymbolAtom)(Symbols.z112543)), new m12792 (2, env, globals));
        }
        
        public override Flowable match( Compound exp,  Environment env,  Globals globals)
        {
            Frame cframe = PairFrame.nil;
            // There is no condition on exp, so an empty list matches too, giving a segment from
            // Compound.nil to Compound.nil.
            return this.BindSegmentFrame(exp, exp, cframe, env, globals) ;
        }
        
        public Flowable BindSegmentFrame(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {return cframe = 
cframe.addBinding(new Binding(Symbols.z112775, new SegmentAtom(exp, Compound.nil)));}
        
        /// <summary>
        /// Uses Symbols.m12848 for the base and Symbols.z113927 as type, and binds this under that
        /// symbol in e.
        /// </summary>
        public SequenceTypeConstructor(Environment e, Globals g) : 
                base(Symbols.m12848)
        {
            env = e;
            globals = g;
            type = Symbols.z113927;
            this.env.defineVariable(Symbols.z113927, this);
        }
    }
}
