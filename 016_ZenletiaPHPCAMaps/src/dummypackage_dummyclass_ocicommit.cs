/*
 * Implements a callable closure that accepts a single term shape: a term whose functor passes the
 * check against z127 and that carries exactly two arguments. apply builds an environment with
 * MUtils.mmpat. z1177 reads the term from it, z1179 checks the functor, and m178 checks the arity
 * and binds the two arguments into a frame. On a match the frame is adjoined and m52 is returned;
 * otherwise the result is Compound.nil.
 */
using System;
using Zenletia.Kablok.Runtime.io;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.number;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.literal;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.Maps{[Serializable] public class dummypackage_dummyclass_ocicommit : ClosureAtom {
    public dummypackage_dummyclass_ocicommit(Environment env) : base(env){}
    /// <summary>
    /// The captured env and the call arguments go to MUtils.mmpat, and z1177 later reads m8 from
    /// the environment it returns.
    /// </summary>
    public override Flowable apply (Compound args ,Flowable exp, Globals globals){
        Environment PHI_environment = null;
        PHI_environment = MUtils.mmpat(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8,args,env);
        return z1177(PHI_environment,globals);
    }
    public Flowable z1177 (Environment env,Globals globals){
        Sexp PHI_temporary_variable1177_0 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8).getHead();
        Flowable PHI_temporary_variable1177_1 = null;
        Frame PHI_temporary_variable1177_2 = PairFrame.nil;
        // Success is any result other than the shared KStream.theEmptyStream value, which the
        // matchers return on failure.
        if((PHI_temporary_variable1177_1 = z1179(PHI_temporary_variable1177_0,PHI_temporary_variable1177_2,env,globals)) != KStream.theEmptyStream  ){
            env = env.adjoin((Frame) PHI_temporary_variable1177_1.getHead());
            // The answer is whatever m52 resolves to once the new bindings sit on top of env.
            return env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m52);
        }
        PHI_temporary_variable1177_1 = PairFrame.nil;
        // No shape matched, so the call yields Compound.nil.
        return  Compound.nil;
    }
    public Flowable z1179 (Sexp exp,Frame cframe,Environment env,Globals globals){
        // wfeFunctorCheckExpression gives null when the functor does not match z127; otherwise
        // only its cdr, the arguments, reaches the arity check.
        if( (  exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp) pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127 )  ) != null ) return m178(((Compound) exp).cdr,cframe,env,globals);
        return  KStream.theEmptyStream;
    }
    public Flowable m178 (Compound exp,Frame cframe,Environment env,Globals globals){
        // Example: arguments (a b) have length 2 and produce the frame m20=a, z149=b; (a) or (a b
        // c) fall through to the empty stream.
        if(	( ( Compound ) exp ).Length() == 2)
        {
            cframe = cframe.addBinding(	new Binding(	pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20 , (Flowable) exp.car)	);
            exp = exp.cdr ;
            cframe = cframe.addBinding(	new Binding(	pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z149 , (Flowable) exp.car)	);
            exp = exp.cdr ;
            return cframe;
        }
        return  KStream.theEmptyStream;
    }
}
}
