/*
 * Defines a closure that matches its argument list against a two-operand functor pattern and, on
 * success, applies z135 to a value derived from the second operand plus a fixed constant. apply
 * runs MUtils.mmpat under xxxx.m8 on the environment captured at construction. z1435 passes the
 * head of that list to z1437, which checks the functor against xxxx.z127 and hands the operands to
 * m436. m436 binds xxxx.m20 and xxxx.z149 when there are exactly two operands. The frame is
 * adjoined before z135 is called, and a mismatch returns Compound.nil.
 */
namespace Zenletia.PHPCA.Maps {
    [System.Serializable]
    public class dummypackage_dummyclass_ociserverversion : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        public dummypackage_dummyclass_ociserverversion( Zenletia.Kablok.Runtime.evaluator.environments.Environment env) : base( env) {
        }
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,  Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,  Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Environment buff= null;

            // mmpat returns the environment in which z1435 looks up xxxx.m8 to reach the incoming
            // arguments.
            buff= Zenletia.Kablok.Runtime.matcher.MUtils.mmpat( Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8, args, env); 
            return z1435( buff, globals); 
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable z1435( Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp buff= env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result= null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame buff_1= Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // Matching starts from PairFrame.nil; failure is the shared KStream.theEmptyStream,
            // compared by reference.
            if(( result= z1437( buff, buff_1, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                // Adjoining the frame before the call below is required, because the lookup of
                // xxxx.z149 there must see the matched second operand.
                env= env.adjoin( ( ( Zenletia.Kablok.Runtime.evaluator.environments.Frame) result.getHead()));
                // Applies z135 to two items: m36 applied to a list holding the value under
                // xxxx.z149, and the constant xxxxx.m438. For a matched tail (x y), this is z135
                // applied to (m36 applied to (y), m438). The m36 call is made while the argument
                // list is built, before z135 runs.
                return env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135).apply( env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36).apply( env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z149).crossCons( ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons( ( ( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m438).crossCons( ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals); 
            }
            else {
                result= Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                // When the head fails the functor check or does not have exactly two operands,
                // nothing is applied and Compound.nil is returned.
                return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; 
            }
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable z1437( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			  // A non-null result from wfeFunctorCheckExpression is cast to Compound, and only its
			  // tail is matched further.
			  if(( exp= Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression( exp, ( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127)) != null) return m436( ( ( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals); 
			  else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable m436( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			  // For operands (x y), xxxx.m20 is bound to x and xxxx.z149 to y, and the frame is
			  // returned as the match. Any other operand count gives KStream.theEmptyStream, which
			  // makes z1435 return Compound.nil.
			  if( exp.Length() == 2) {
				  cframe= cframe.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding( Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20, ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
				  exp= exp.cdr;
				  cframe= cframe.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding( Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z149, ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
				  exp= exp.cdr;
				  return cframe; 
			  }
			  else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
        }
    }
}
