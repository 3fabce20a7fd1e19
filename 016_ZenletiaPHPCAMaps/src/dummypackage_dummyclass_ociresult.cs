/*
 * Implements a callable closure that checks the shape of its argument and, on a match, runs two
 * nested calls to procedures found in its environment. apply matches the incoming argument list
 * against the xxxx.m8 pattern to build an environment, and m394 reads the head bound to xxxx.m8.
 * m396 accepts that head only when WfeHelper confirms functor xxxx.z127, and z1395 binds its three
 * arguments into a fresh frame. The frame is adjoined before z1397 runs, so z1397's lookups of
 * xxxx.z121 and xxxx.m22 see those arguments; a mismatch yields Compound.nil instead.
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
using xxxxx = Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx;
#endregion

namespace Zenletia.PHPCA.Maps
{
    [Serializable]
    public class dummypackage_dummyclass_ociresult : ClosureAtom
    {
        public dummypackage_dummyclass_ociresult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env) : 
                base(env)
        {
        }

        /// <summary>
        /// m394 is given the matched environment rather than the captured env, because its xxxx.m8
        /// lookup depends on the binding mmpat adds here.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
              Environment newenv;
              newenv = (Environment)Zenletia.Kablok.Runtime.matcher.MUtils.mmpat(xxxx.m8,args,env);
              return (Flowable)m394(newenv, globals);
        }
        
        public Flowable m394(Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Sexp _exp23 = (Sexp)env.lookupVariable(xxxx.m8).getHead();
            Flowable newframe = null;
            Frame newframe1 = (Frame)PairFrame.nil;
            // m396 and z1395 signal failure with the empty-stream singleton, and the test compares
            // by reference, so only that exact object counts as no match.
            if ((newframe = (Flowable)m396(_exp23, newframe1, env, globals)) != (object)KStream.theEmptyStream)
            {
                // Adjoining the frame is what puts the bound arguments in scope for z1397's
                // lookups of xxxx.z121 and xxxx.m22.
                env = env.adjoin((Frame)newframe.getHead());
                return (Flowable)(z1397(env, globals));
            }
            else
            {
                newframe = (Flowable)PairFrame.nil;
                // A failed match returns the empty list, not the empty stream.
                return Compound.nil;
            }
        }
        
        public Flowable z1397(Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
                // Calls the xxxx.z129 procedure on a three-element list: the xxxx.m112 result on a
                // cached one-element list, then the xxxx.z1115 results on xxxx.m116 and on
                // xxxx.z1117. forceAllSolutions drains every result and the value is discarded, so
                // this call runs for effect before the return value is built. The ?? assigns
                // xxxxx.m114 on first use, so later calls reuse that list.
                env.lookupVariable(xxxx.z129).apply(env.lookupVariable(xxxx.m112).apply(xxxxx.m114 ?? (xxxxx.m114=new Compound(xxxxx.z1113, Compound.nil)), (Flowable)null, globals).crossCons(env.lookupVariable(xxxx.z1115).apply(env.lookupVariable(xxxx.m116).crossCons(Compound.nil), (Flowable)null, globals).crossCons(env.lookupVariable(xxxx.z1115).apply(env.lookupVariable(xxxx.z1117).crossCons(Compound.nil), (Flowable)null, globals).crossCons(Compound.nil))), (Flowable)null, globals).forceAllSolutions();
                // Returns, unforced, the xxxx.m34 call on two items: nested xxxx.z135 calls
                // combining xxxx.m12 results with xxxxx.z1131 and the cached xxxxx.z1399 list, and
                // an xxxx.z139 call over xxxx.m36 applied to the bound z121 and m22 values.
                return env.lookupVariable(xxxx.m34).apply(env.lookupVariable(xxxx.z135).apply(env.lookupVariable(xxxx.z135).apply(env.lookupVariable(xxxx.m12).apply(env.lookupVariable(xxxx.z1119).apply(Compound.nil, (Flowable)null, globals).crossCons(Compound.nil), (Flowable)null, globals).crossCons(xxxxx.z1131.crossCons(Compound.nil)), (Flowable)null, globals).crossCons(env.lookupVariable(xxxx.m12).apply(xxxxx.z1399 ?? (xxxxx.z1399=new Compound(xxxxx.m398, Compound.nil)), (Flowable)null, globals).crossCons(Compound.nil)), (Flowable)null, globals).crossCons(env.lookupVariable(xxxx.z139).apply(env.lookupVariable(xxxx.m36).apply(env.lookupVariable(xxxx.z121).crossCons(Compound.nil), (Flowable)null, globals).crossCons(env.lookupVariable(xxxx.m36).apply(env.lookupVariable(xxxx.m22).crossCons(Compound.nil), (Flowable)null, globals).crossCons(Compound.nil)), (Flowable)null, globals).crossCons(Compound.nil)), (Flowable)null, globals);
        }
        public Flowable m396(Sexp exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Only the argument list after the functor goes to z1395; a null from the functor
            // check becomes the empty stream.
            if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,xxxx.z127)) != null) return(z1395(((Compound)exp).cdr, cframe, env, globals)); else return(KStream.theEmptyStream);
        }
        public Flowable z1395(Compound exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Requiring exactly three elements keeps every cdr cast below valid. Example:
            // arguments (a b c) bind xxxx.m20 to a, xxxx.z121 to b and xxxx.m22 to c, while (a b)
            // returns the empty stream.
            if(exp.Length() == 3)
            {
                cframe = cframe.addBinding(new Binding(xxxx.m20, (Flowable)exp.car));
                exp = (Compound)exp.cdr;
                cframe = cframe.addBinding(new Binding(xxxx.z121, (Flowable)exp.car));
                exp = (Compound)exp.cdr;
                cframe = cframe.addBinding(new Binding(xxxx.m22, (Flowable)exp.car));
                exp = (Compound)exp.cdr;
                return(cframe);
            }
            else return(KStream.theEmptyStream);
        }
    }
}
