/*
 * Defines three callable closures for the Kablok runtime that share one argument-handling path.
 * apply matches the incoming args against pattern m8 in the closure's environment, and the body
 * method reads the head of the value now bound to m8. A destructuring step checks that this head
 * is a compound whose functor passes the z127 check, followed by exactly two elements. It binds
 * those elements to m20 and z149 in a fresh frame, and the environment is extended with that
 * frame. The first two closures then return the value of m52, while the third returns the result
 * of a nested call built from z149 after first forcing another call for its effects; on a
 * destructuring mismatch each returns Compound.nil.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.definitions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions.numbers;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.strings;
using Zenletia.Kablok.Runtime.parser.sexpressions.functors;

namespace Zenletia.PHPCA.Maps
{
    /// <summary>
    /// Closure whose result is the m52 value after the argument has been destructured; it holds no
    /// state of its own beyond what its ClosureAtom base keeps.
    /// </summary>
    [Serializable]
    public class dummypackage_dummyclass_ociinternaldebug : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {

        /// <summary>
        /// The environment goes to the ClosureAtom base, and apply later matches args against the
        /// inherited env, so the closure sees the scope it was built in.
        /// </summary>
        public dummypackage_dummyclass_ociinternaldebug(Zenletia.Kablok.Runtime.evaluator.environments.Environment env)
            : base(env)
        {
        }
        
        /// <summary>
        /// The exp parameter is not used; only args and globals affect the result.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Environment _env = null;
            // The environment returned by mmpat, not the closure's own env, is passed on, so the
            // m8 lookup in z1287 finds the arguments just matched.
            _env = Zenletia.Kablok.Runtime.matcher.MUtils.mmpat( Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8, args, env);
            return 
                z1287(_env, globals);
        }
        
        /// <summary>
        /// Body of the closure. It pulls the argument out of the matched environment, destructures
        /// it with z1289, and returns either the m52 value or Compound.nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable z1287(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {

            // getHead takes only the first element of the m8 value; any further elements are
            // ignored here.
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp argument = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable newFrames = null;
            // Destructuring starts from the empty PairFrame.nil, so the new frame holds only the
            // two bindings made by m288.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // The empty stream is compared by reference and serves as the failure signal from
            // z1289 and m288.
            if ((newFrames = 
            z1289(argument, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                // Adjoining puts the frame holding m20 and z149 onto the environment, so later
                // lookups can resolve those two variables.
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) newFrames.getHead());
                // m52 is not bound by the new frame, so its value comes from the enclosing
                // environment chain.
                return 
                env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m52);
            } else {
                newFrames = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                // On a mismatch the caller gets the nil compound, not the empty stream, so failure
                // is not passed upward as a stream.
                return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
            }
        }
        
        /// <summary>
        /// Checks the functor, then hands the compound's cdr, the arguments without the functor, to
        /// m288.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable z1289(Zenletia .Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia .Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia .Kablok.Runtime.evaluator.environments.Environment env, Zenletia .Kablok.Runtime.evaluator.Globals globals)
        {
            // The checked expression is written back into exp, and a non-null result is what
            // allows the cast to Compound on the next line.
            if ((exp = Zenletia .Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia .Kablok.Runtime.parser.sexpressions.Sexp)Zenletia .PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127))
            != null) return 
            m288((( Zenletia .Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            else return Zenletia .Kablok.Runtime.evaluator.streams.KStream.theEmptyStream ;
        }
        
        /// <summary>
        /// Binds the two arguments by position: the first to m20, the second to z149.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable m288(Zenletia .Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia .Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia .Kablok.Runtime.evaluator.environments.Environment env, Zenletia .Kablok.Runtime.evaluator.Globals globals) {
            // Only an argument list of length exactly 2 succeeds. For example, (f a b) whose
            // functor passes the check gives cdr (a b), binding m20=a and z149=b; (f a) or (f a b
            // c) returns the empty stream, so z1287 returns Compound.nil.
            if (exp.Length() == 2){
                // addBinding's result is reassigned to cframe, and each element is cast to
                // Flowable to form the binding value.
                cframe = cframe.addBinding(new Zenletia .Kablok.Runtime.evaluator.environments.Binding(Zenletia .PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20, (Zenletia .Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                exp = exp.cdr;
                // After advancing one cdr, car is the second argument.
                cframe = cframe.addBinding(new Zenletia .Kablok.Runtime.evaluator.environments.Binding(Zenletia .PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z149, (Zenletia .Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                exp = exp.cdr;
                // The frame itself is returned as the Flowable; the caller takes its head and
                // casts it back to Frame.
                return cframe ;
            }
            else return Zenletia .Kablok.Runtime.evaluator.streams.KStream.theEmptyStream ;
        }
}
    /// <summary>
    /// Closure with the same matching, destructuring and m52 result as the ociinternaldebug closure
    /// above.
    /// </summary>
    [Serializable]
    public class dummypackage_dummyclass_ociloadlob : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {

        public dummypackage_dummyclass_ociloadlob(Zenletia.Kablok.Runtime.evaluator.environments.Environment env)
            : base(env)
        {
        }
        
        /// <summary>
        /// Same flow as the first closure's apply: args are matched against m8 and the resulting
        /// environment drives m294, and exp is unused.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Environment _env = null;
            _env = Zenletia.Kablok.Runtime.matcher.MUtils.mmpat( Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8, args, env);
            return 
                m294(_env, globals);
        }
        
        /// <summary>
        /// Reads the m8 head, destructures it through m296, and returns the m52 value or
        /// Compound.nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable m294(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {

            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp argument = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable newFrames = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // An empty-stream result from m296 means the functor check or the two-element length
            // check failed.
            if ((newFrames = 
            m296(argument, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                // The adjoined frame makes m20 and z149 visible, though m52 itself comes from the
                // outer environment.
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) newFrames.getHead());
                return 
                env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m52);
            } else {
                newFrames = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
            }
        }
        
        /// <summary>
        /// Functor check against z127 that passes the argument list without its functor to z1295.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable m296(Zenletia .Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia .Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia .Kablok.Runtime.evaluator.environments.Environment env, Zenletia .Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp = Zenletia .Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia .Kablok.Runtime.parser.sexpressions.Sexp)Zenletia .PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127))
            != null) return 
            z1295((( Zenletia .Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            else return Zenletia .Kablok.Runtime.evaluator.streams.KStream.theEmptyStream ;
        }
        
        /// <summary>
        /// Requires exactly two arguments, for example (a b) gives m20=a and z149=b; any other
        /// length yields the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable z1295(Zenletia .Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia .Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia .Kablok.Runtime.evaluator.environments.Environment env, Zenletia .Kablok.Runtime.evaluator.Globals globals) {
            if (exp.Length() == 2){
                cframe = cframe.addBinding(new Zenletia .Kablok.Runtime.evaluator.environments.Binding(Zenletia .PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20, (Zenletia .Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia .Kablok.Runtime.evaluator.environments.Binding(Zenletia .PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z149, (Zenletia .Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                exp = exp.cdr;
                return cframe ;
            }
            else return Zenletia .Kablok.Runtime.evaluator.streams.KStream.theEmptyStream ;
        }
}
    /// <summary>
    /// Closure that destructures its argument like the two above but computes its result in m304
    /// instead of returning m52.
    /// </summary>
    [Serializable]
    public class dummypackage_dummyclass_ocilogoff : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {

        public dummypackage_dummyclass_ocilogoff(Zenletia.Kablok.Runtime.evaluator.environments.Environment env)
            : base(env)
        {
        }
        
        /// <summary>
        /// Matches args against m8 and runs z1301 in the resulting environment; exp is unused.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Environment _env = null;
            _env = Zenletia.Kablok.Runtime.matcher.MUtils.mmpat( Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8, args, env);
            return 
                z1301(_env, globals);
        }
        
        /// <summary>
        /// Destructures the m8 head through z1303; on success m304 runs in the extended
        /// environment, otherwise the nil compound is returned and m304 is never reached.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable z1301(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {

            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp argument = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable newFrames = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((newFrames = 
            z1303(argument, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                // m304 relies on this adjoin, since it reads z149, which only the new frame binds.
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) newFrames.getHead());
                return 
                m304(env, globals);
            } else {
                newFrames = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
            }
        }
        
        /// <summary>
        /// Runs two nested calls in a fixed order: first one evaluated only for its effects, then
        /// the one whose result is returned. Every argument list is built with crossCons onto
        /// Compound.nil, and every apply receives null for exp.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable m304(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
        // z129 is applied to the result of applying m30 to the z1163 value. forceAllSolutions
        // drives that result completely before the return statement is built, and its value is
        // discarded, so any effects finish first.
        env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z129).
        	apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m30).
        		apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1163).
        			crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null , globals).
        		crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null , globals).forceAllSolutions();
        
        // m34 gets two arguments. The first is z135 applied to the m36 result on z149, the second
        // destructured element, together with the constant z1305. The second is z139 called with
        // the empty argument list.
        return env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m34).
        apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135).
        	apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36).
        		apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z149).
        		crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null , globals).
        	crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1305).
        		crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null , globals).
        crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z139).
        	apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null , globals).
        crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null , globals);
        }
        
        /// <summary>
        /// Checks the m8 head's functor against z127 and passes the remaining argument list to
        /// m302.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable z1303(Zenletia .Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia .Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia .Kablok.Runtime.evaluator.environments.Environment env, Zenletia .Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp = Zenletia .Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia .Kablok.Runtime.parser.sexpressions.Sexp)Zenletia .PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127))
            != null) return 
            m302((( Zenletia .Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            else return Zenletia .Kablok.Runtime.evaluator.streams.KStream.theEmptyStream ;
        }
        
        /// <summary>
        /// Binds exactly two arguments, first to m20 and second to z149. The z149 value is the one
        /// m304 later passes to m36, and any other length returns the empty stream.
        /// </summary>
        public Zenletia .Kablok.Runtime.evaluator.streams.Flowable m302(Zenletia .Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia .Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia .Kablok.Runtime.evaluator.environments.Environment env, Zenletia .Kablok.Runtime.evaluator.Globals globals) {
            if (exp.Length() == 2){
                cframe = cframe.addBinding(new Zenletia .Kablok.Runtime.evaluator.environments.Binding(Zenletia .PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20, (Zenletia .Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia .Kablok.Runtime.evaluator.environments.Binding(Zenletia .PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z149, (Zenletia .Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                exp = exp.cdr;
                return cframe ;
            }
            else return Zenletia .Kablok.Runtime.evaluator.streams.KStream.theEmptyStream ;
        }
}
}
