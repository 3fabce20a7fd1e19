/*
 * Defines a closure that takes one argument list, checks that its head passes a functor check
 * against xxxx.z127 and has exactly two operands, and then evaluates a fixed chain of calls on
 * values looked up in its environment. apply passes the arguments to MUtils.mmpat under xxxx.m8.
 * z1411 takes the head of that list and hands it to z1413, which checks the functor and passes the
 * operand tail to m412 to build a frame. On a match, the environment is extended with that frame
 * before m414 runs; on any mismatch, the closure returns Compound.nil without calling anything
 * else.
 */
namespace Zenletia.PHPCA.Maps {
    [System.Serializable]
    public class dummypackage_dummyclass_ocirowcount : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// The environment given here is held by the ClosureAtom base, and apply later reads it as
        /// env, so each call starts matching from the environment captured at construction.
        /// </summary>
        public dummypackage_dummyclass_ocirowcount( Zenletia.Kablok.Runtime.evaluator.environments.Environment env) : base( env) {
        }
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,  Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,  Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Environment buff= null;

            // mmpat returns the environment in which z1411 then looks up xxxx.m8 to reach the
            // incoming arguments.
            buff= Zenletia.Kablok.Runtime.matcher.MUtils.mmpat( Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8, args, env); 
            return z1411( buff, globals); 
        }
        /// <summary>
        /// Matching starts from the empty frame PairFrame.nil, so the only bindings added on top of
        /// the closure's environment are the two that m412 creates.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable z1411( Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Only the head, the first element of the value under xxxx.m8, is matched; any later
            // elements are not inspected.
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp buff= env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result= null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame buff_1= Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // The matcher signals failure by returning the shared KStream.theEmptyStream instance,
            // so this is a reference comparison; any other result carries the built frame as its
            // head.
            if(( result= z1413( buff, buff_1, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                // Adjoining the frame is what lets lookups inside m414, such as xxxx.z149, see the
                // matched operand; m414 must run on this extended env, not the original one.
                env= env.adjoin( ( ( Zenletia.Kablok.Runtime.evaluator.environments.Frame) result.getHead()));
                return m414( env, globals); 
            }
            else {
                result= Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                // A failed match yields Compound.nil rather than an error, for example when the
                // head fails the functor check or carries one or three operands.
                return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; 
            }
        }
        /// <summary>
        /// Runs two steps in a fixed order: first a call on z129 whose result is forced and
        /// dropped, then a nested expression whose value is returned. Every callee is looked up in
        /// the extended environment at call time.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable m414( Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable buff= env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z129);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable buff_1= env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m112);
            // The one-element list holding xxxxx.z1113 is built on the first call and kept in the
            // static field xxxxx.m114; because of the null test, later calls reuse that same
            // Compound.
            if( Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 == null) Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114= new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound( ( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1113, ( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil); 
            // Applies z129 to a three-element list: m112 applied to the cached list, then z1115
            // applied to (m116), then z1115 applied to (z1117), evaluated left to right.
            // forceAllSolutions is called on the result and its value is dropped, and this
            // finishes before anything below is evaluated.
            buff.apply( buff_1.apply( Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114, ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons( env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115).apply( env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m116).crossCons( ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons( env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115).apply( env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1117).crossCons( ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons( ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).forceAllSolutions(); 
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable buff_2= env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m34);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable buff_3= env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135);
            // buff_4 is z135 applied to two items: m12 applied to a list holding the value of
            // z1119 called with no arguments (Compound.nil), and the constant xxxxx.z1131. It is
            // evaluated here, before m416 is cached and before the return expression runs.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable buff_4= env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135).apply( env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12).apply( env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1119).apply( ( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons( ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons( ( ( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1131).crossCons( ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable buff_5= env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12);
            // The same lazy caching as for m114: a one-element list holding xxxxx.z1415 is built
            // once and then reused.
            if( Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m416 == null) Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m416= new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound( ( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1415, ( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil); 
            // Returns m34 applied to two items. The first is z135 applied to (buff_4, m12 applied
            // to the cached m416). The second is z139 applied to a list holding m36 applied to
            // (z149), where z149 is the second operand bound by m412. For matched operands x and
            // y, that second item is z139 applied to (m36 applied to (y)).
            return buff_2.apply( buff_3.apply( buff_4.crossCons( buff_5.apply( Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m416, ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons( ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons( env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z139).apply( env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36).apply( env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z149).crossCons( ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons( ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons( ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals); 
        }
        /// <summary>
        /// Returns KStream.theEmptyStream when wfeFunctorCheckExpression returns null for the head
        /// and xxxx.z127. Otherwise the expression it returns is treated as a Compound, and only
        /// its tail, the part after the first element, goes to m412 together with the unchanged
        /// cframe.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable z1413( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			  if(( exp= Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression( exp, ( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127)) != null) return m412( ( ( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals); 
			  else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
        }
        /// <summary>
        /// Accepts exactly two operands. For a tail (x y), it binds xxxx.m20 to x and xxxx.z149 to
        /// y, then returns the extended frame itself as the match result, and z1411 takes the head
        /// of that result. A tail of any other length, such as (x) or (x y w), gives
        /// KStream.theEmptyStream, and the whole call yields Compound.nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable m412( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			  if( exp.Length() == 2) {
				  // addBinding returns the frame to use next, so its result must be reassigned to
				  // cframe; bindings are added in operand order.
				  cframe= cframe.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding( Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20, ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
				  // Moving to the tail reaches the second operand, which the Length check above
				  // guarantees is present.
				  exp= exp.cdr;
				  cframe= cframe.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding( Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z149, ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
				  exp= exp.cdr;
				  return cframe; 
			  }
			  else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
        }
    }
}
