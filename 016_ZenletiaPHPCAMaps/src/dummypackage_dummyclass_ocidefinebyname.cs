/*
 * Implements a callable closure that accepts two argument shapes of one term, both under the
 * functor checked against z127: one with four arguments and one with five. apply builds an
 * environment with MUtils.mmpat, and m184 reads the term stored under m8. It tries the
 * four-argument matcher (m186 then z1185) before the five-argument one (m188 then z1187). The
 * first frame produced is adjoined to the environment, and m52 is looked up in the result; when
 * neither arity fits, Compound.nil is returned. The five-argument frame binds the same four names
 * as the four-argument one, plus m24.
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
namespace Zenletia.PHPCA.Maps{[Serializable] public class dummypackage_dummyclass_ocidefinebyname : ClosureAtom {
    public dummypackage_dummyclass_ocidefinebyname(Environment env) : base(env){}
    /// <summary>
    /// The captured env and the call arguments go to MUtils.mmpat, and the returned environment is
    /// the only one m184 works in.
    /// </summary>
    public override Flowable apply (Compound args ,Flowable exp, Globals globals){
        Environment PHI_environment = null;
        PHI_environment = MUtils.mmpat(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8,args,env);
        return m184(PHI_environment,globals);
    }
    public Flowable m184 (Environment env,Globals globals){
        // getHead takes the first element of the value under m8; that element is the term both
        // matchers inspect.
        Sexp PHI_temporary_variable1184_0 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8).getHead();
        Flowable PHI_temporary_variable1184_1 = null;
        // Both matchers receive this same empty starting frame, and each tests the length before
        // adding any binding.
        Frame PHI_temporary_variable1184_2 = PairFrame.nil;
        // The four-argument shape is tried first; because the two matchers require different
        // lengths, at most one of them can succeed for a given term.
        if((PHI_temporary_variable1184_1 = m186(PHI_temporary_variable1184_0,PHI_temporary_variable1184_2,env,globals)) != KStream.theEmptyStream  ){
            env = env.adjoin((Frame) PHI_temporary_variable1184_1.getHead());
            return env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m52);
        }
        // Reached only when the four-argument matcher failed, so a five-argument term is handled
        // here.
        if((PHI_temporary_variable1184_1 = m188(PHI_temporary_variable1184_0,PHI_temporary_variable1184_2,env,globals)) != KStream.theEmptyStream){

            env = env.adjoin((Frame) PHI_temporary_variable1184_1.getHead());
            return env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m52);
        }
        PHI_temporary_variable1184_1 = PairFrame.nil;
        // Neither arity matched, for example with a three-argument term, so the result is
        // Compound.nil.
        return  Compound.nil;
    }
    public Flowable m188 (Sexp exp,Frame cframe,Environment env,Globals globals){
        // A null from wfeFunctorCheckExpression means the functor is not z127; on success only the
        // argument list after the functor is passed on.
        if( (  exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp) pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127 )  ) != null ) return z1187(((Compound) exp).cdr,cframe,env,globals);
        return  KStream.theEmptyStream;
    }
    public Flowable z1187 (Compound exp,Frame cframe,Environment env,Globals globals){
        // Example: arguments (a b c d e) have length 5 and give m20=a, z121=b, m22=c, z123=d,
        // m24=e; the order of the addBinding calls fixes which position each name receives.
        if(	( ( Compound ) exp ).Length() == 5)
        {
            cframe = cframe.addBinding(	new Binding(	pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20 , (Flowable) exp.car)	);
            exp = exp.cdr ;
            cframe = cframe.addBinding(	new Binding(	pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121 , (Flowable) exp.car)	);
            exp = exp.cdr ;
            cframe = cframe.addBinding(	new Binding(	pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22 , (Flowable) exp.car)	);
            exp = exp.cdr ;
            cframe = cframe.addBinding(	new Binding(	pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z123 , (Flowable) exp.car)	);
            exp = exp.cdr ;
            cframe = cframe.addBinding(	new Binding(	pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m24 , (Flowable) exp.car)	);
            exp = exp.cdr ;
            return cframe;
        }
        return  KStream.theEmptyStream;
    }
    public Flowable m186 (Sexp exp,Frame cframe,Environment env,Globals globals){
        if( (  exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp) pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127 )  ) != null ) return z1185(((Compound) exp).cdr,cframe,env,globals);
        return  KStream.theEmptyStream;
    }
    public Flowable z1185 (Compound exp,Frame cframe,Environment env,Globals globals){
        // Example: arguments (a b c d) give m20=a, z121=b, m22=c, z123=d; any other length returns
        // the empty stream with no binding added.
        if(	( ( Compound ) exp ).Length() == 4)
        {
            cframe = cframe.addBinding(	new Binding(	pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20 , (Flowable) exp.car)	);
            exp = exp.cdr ;
            cframe = cframe.addBinding(	new Binding(	pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121 , (Flowable) exp.car)	);
            exp = exp.cdr ;
            cframe = cframe.addBinding(	new Binding(	pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22 , (Flowable) exp.car)	);
            exp = exp.cdr ;
            cframe = cframe.addBinding(	new Binding(	pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z123 , (Flowable) exp.car)	);
            exp = exp.cdr ;
            return cframe;
        }
        return  KStream.theEmptyStream;
    }
}
}
