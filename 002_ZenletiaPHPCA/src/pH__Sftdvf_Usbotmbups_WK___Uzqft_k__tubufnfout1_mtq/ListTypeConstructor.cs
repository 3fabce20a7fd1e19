/*
 * Builds a type constructor that matches argument lists of one or more elements and registers it
 * in an environment. match binds the first element to Symbols.m12754 and the rest, as a segment,
 * to Symbols.z112753. The TypeCheckRule closures that execbody installs read those two names back.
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
    public class ListTypeConstructor :  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor
    {
        
        /// <summary>
        /// The constructor already binds itself under Symbols.m13928, so after this call env holds
        /// it under that symbol and under functor as well.
        /// </summary>
        public static Flowable DefineListType(SymbolAtom functor,  Environment env,  Globals globals)
        {
            return env.defineVariable(functor, new ListTypeConstructor (env, globals)) ;
        }
        
        /// <summary>
        /// The int given to each TypeCheckRule is its closure id, which selects the rule its apply
        /// runs.
        /// </summary>
        public override void execbody( Environment env,  Globals globals)
        {
            env.defineVariable(((SymbolAtom)(Symbols.m12534)), new TypeCheckRule (0, env, globals));
            env.defineVariable(((SymbolAtom)(Symbols.m12538)), new TypeCheckRule (1, env, globals));
            env.defineVariable(((SymbolAtom)(Symbols.z112543)), new TypeCheckRule (2, env, globals));
        }
        
        /// <summary>
        /// An empty list gives KStream.theEmptyStream, meaning no match. For (a b c) the frame
        /// binds Symbols.m12754 to a and Symbols.z112753 to a segment over (b c). For (a) the
        /// segment is empty.
        /// </summary>
        public override Flowable match( Compound exp,  Environment env,  Globals globals)
        {
            Frame cframe = PairFrame.nil;
            
            if ((exp != Compound.nil)) 
            {
                cframe = cframe.addBinding(new Binding(Symbols.m12754, ((Flowable)(exp.car))));
                exp = exp.cdr;
            }
            else
            {
                return KStream.theEmptyStream;
            }
            
            return this.BindTailSegment(exp, exp, cframe, env, globals) ;
        }
        
        public Flowable BindTailSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {return cframe = 
cframe.addBinding(new Binding(Symbols.z112753, new SegmentAtom(exp, Compound.nil)));}
        
        /// <summary>
        /// Sets type and binds Symbols.m13928 to this in e during construction.
        /// </summary>
        public ListTypeConstructor(Environment e, Globals g) : 
                base(Symbols.m12766)
        {
            env = e;
            globals = g;
            type = Symbols.m13928;
            this.env.defineVariable(Symbols.m13928, this);
        }
    }
}
