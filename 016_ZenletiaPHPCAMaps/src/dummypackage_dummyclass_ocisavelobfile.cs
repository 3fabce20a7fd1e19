/*
 * Defines a closure that accepts an argument list only if its head passes the functor check
 * against xxxx.z127 with exactly two operands, and then returns whatever xxxx.m52 is bound to.
 * apply runs MUtils.mmpat under xxxx.m8. m428 takes the head of the result and gives it to m430
 * for the functor check, and z1429 builds a frame from the two operands. The frame is adjoined
 * before the lookup, and any mismatch produces Compound.nil.
 */
namespace Zenletia.PHPCA.Maps {
    [System.Serializable]
    public class dummypackage_dummyclass_ocisavelobfile : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        public dummypackage_dummyclass_ocisavelobfile( Zenletia.Kablok.Runtime.evaluator.environments.Environment env) : base( env) {
        }
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,  Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,  Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Environment buff= null;

            // The environment handed to mmpat is the one stored by the ClosureAtom base at
            // construction, not one supplied by the caller of apply.
            buff= Zenletia.Kablok.Runtime.matcher.MUtils.mmpat( Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8, args, env); 
            return m428( buff, globals); 
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable m428( Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp buff= env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result= null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame buff_1= Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // m430 returns the shared KStream.theEmptyStream on failure; any other result holds
            // the built frame as its head, which is cast to Frame on the next line.
            if(( result= m430( buff, buff_1, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                env= env.adjoin( ( ( Zenletia.Kablok.Runtime.evaluator.environments.Frame) result.getHead()));
                // The result is the plain value of xxxx.m52 in the extended environment; it is not
                // applied to anything.
                return env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m52); 
            }
            else {
                result= Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                // A failed match, for example a head with one or three operands, returns
                // Compound.nil.
                return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; 
            }
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable m430( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			  // Only when wfeFunctorCheckExpression gives a non-null result is the tail after the
			  // first element passed on; a null result ends the match with the empty stream.
			  if(( exp= Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression( exp, ( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127)) != null) return z1429( ( ( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals); 
			  else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable z1429( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			  // The arity must be exactly two: (x y) binds xxxx.m20 to x and xxxx.z149 to y, and
			  // each addBinding result replaces cframe before the next binding is added.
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
