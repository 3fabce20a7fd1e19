/*
 * Implements a callable closure that checks the shape of its argument and returns a value from the
 * resulting environment. apply matches the argument list against the xxxx.m8 pattern, and m404
 * takes the head bound to xxxx.m8. m406 accepts it only when WfeHelper confirms functor xxxx.z127,
 * and z1405 then binds exactly two arguments to xxxx.m20 and xxxx.z149 in a new frame. On a match
 * the frame is adjoined and the value found for xxxx.m52 is returned; otherwise the result is
 * Compound.nil.
 */
#pragma warning disable 109
#region Used Assemblies

using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.library;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.abstracts;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.composites;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.constants;
using Zenletia.Kablok.Runtime.parser.sexpressions.interfaces;
using Zenletia.Kablok.Runtime.parser.sexpressions.terminals;
using Zenletia.Kablok.Runtime.parser.sexpressions.terminals.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.terminals.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.terminals.constants;
using Zenletia.Kablok.Runtime.parser.sexpressions.terminals.constants.atoms;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using xxxx = Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx;
#endregion

namespace Zenletia.PHPCA.Maps
{
    [Serializable]
    public class dummypackage_dummyclass_ocirollback : ClosureAtom
    {
        public dummypackage_dummyclass_ocirollback(Zenletia.Kablok.Runtime.evaluator.environments.Environment env) : 
                base(env)
        {
        }

        /// <summary>
        /// m404 must receive the matched environment, since its xxxx.m8 lookup relies on the
        /// binding mmpat adds here.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
              Environment newenv;
              newenv = (Environment)Zenletia.Kablok.Runtime.matcher.MUtils.mmpat(xxxx.m8,args,env);
              return (Flowable)m404(newenv, globals);
        }
        
        public Flowable m404(Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Sexp _exp31 = (Sexp)env.lookupVariable(xxxx.m8).getHead();
            Flowable newframe = null;
            Frame newframe1 = (Frame)PairFrame.nil;
            // A failure from m406 or z1405 is the empty-stream singleton, tested by reference.
            if ((newframe = (Flowable)m406(_exp31, newframe1, env, globals)) != (object)KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)newframe.getHead());
                // The value found for xxxx.m52 in the extended environment is returned as it is,
                // neither applied nor forced.
                return (Flowable)(env.lookupVariable(xxxx.m52));
            }
            else
            {
                newframe = (Flowable)PairFrame.nil;
                // A failed match gives the caller the empty list.
                return Compound.nil;
            }
        }
        public Flowable m406(Sexp exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Only the arguments after the functor go to z1405; a null from the functor check
            // means the shape did not match.
            if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,xxxx.z127)) != null) return(z1405(((Compound)exp).cdr, cframe, env, globals)); else return(KStream.theEmptyStream);
        }
        public Flowable z1405(Compound exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Exactly two elements keep the single cdr cast valid. For example, (a b) binds
            // xxxx.m20 to a and xxxx.z149 to b, while (a) or (a b c) return the empty stream.
            if(exp.Length() == 2)
            {
                cframe = cframe.addBinding(new Binding(xxxx.m20, (Flowable)exp.car));
                exp = (Compound)exp.cdr;
                cframe = cframe.addBinding(new Binding(xxxx.z149, (Flowable)exp.car));
                exp = (Compound)exp.cdr;
                return(cframe);
            }
            else return(KStream.theEmptyStream);
        }
    }
}
