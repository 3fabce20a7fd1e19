/*
 * Builds a type constructor whose match accepts exactly one argument and binds it to
 * Symbols.m12732, the name that the id 1 rule of TypeGuardRule reads. Construction registers the
 * object under Symbols.z113929. execbody binds three names to TypeGuardRule closures with ids 0 to
 * 2.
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
    public class SingleTypeConstructor :  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor
    {
        
        /// <summary>
        /// Adds a binding under functor, alongside the one the constructor makes.
        /// </summary>
        public static Flowable DefineSingleType(SymbolAtom functor,  Environment env,  Globals globals)
        {
            return env.defineVariable(functor, new SingleTypeConstructor (env, globals)) ;
        }
        
        public override void execbody( Environment env,  Globals globals)
        {
            // These are the same three names that ListTypeConstructor.execbody binds, here bound
            // to TypeGuardRule closures.
            env.defineVariable(((SymbolAtom)(Symbols.m12534)), new TypeGuardRule (0, env, globals));
            env.defineVariable(((SymbolAtom)(Symbols.m12538)), new TypeGuardRule (1, env, globals));
            env.defineVariable(((SymbolAtom)(Symbols.z112543)), new TypeGuardRule (2, env, globals));
        }
        
        /// <summary>
        /// (x) yields a frame binding Symbols.m12732 to x. Both () and (x y) yield
        /// KStream.theEmptyStream, meaning no match.
        /// </summary>
        public override Flowable match( Compound exp,  Environment env,  Globals globals)
        {
            Frame cframe = PairFrame.nil;
            
            if (( ( (exp != Compound.nil) && (exp.cdr == Compound.nil) ) )) 
            {
                cframe = cframe.addBinding(new Binding(Symbols.m12732, ((Flowable)(exp.car)))) ;
                return cframe;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Uses Symbols.m12744 for the base and binds this under Symbols.z113929 in e.
        /// </summary>
        public SingleTypeConstructor(Environment e, Globals g) : 
                base(Symbols.m12744)
        {
            env = e;
            globals = g;
            type = Symbols.z113929;
            this.env.defineVariable(Symbols.z113929, this);
        }
    }
}
