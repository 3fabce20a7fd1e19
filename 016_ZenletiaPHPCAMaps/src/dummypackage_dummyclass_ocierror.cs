/*
 * Implements a callable closure for a term, under the functor checked against z127, written with
 * either one or two arguments. apply builds an environment with MUtils.mmpat, and z1193 reads the
 * term stored under m8. It tries the one-argument matcher (z1195 then m194) before the
 * two-argument one (z1197 then m196). A successful frame is adjoined to the environment and the
 * value of m52 is returned from it; if neither shape fits, the result is Compound.nil. Both shapes
 * bind the first argument to m20, and only the two-argument shape also binds z149.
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
namespace Zenletia.PHPCA.Maps{[Serializable] public class dummypackage_dummyclass_ocierror : ClosureAtom {
    public dummypackage_dummyclass_ocierror(Environment env) : base(env){}
    public override Flowable apply (Compound args ,Flowable exp, Globals globals){
        Environment PHI_environment = null;
        PHI_environment = MUtils.mmpat(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8,args,env);
        return z1193(PHI_environment,globals);
    }
    public Flowable z1193 (Environment env,Globals globals){
        Sexp PHI_temporary_variable1193_0 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8).getHead();
        Flowable PHI_temporary_variable1193_1 = null;
        Frame PHI_temporary_variable1193_2 = PairFrame.nil;
        // The one-argument shape is checked first; since the two shapes need different lengths, a
        // term can match at most one of them.
        if((PHI_temporary_variable1193_1 = z1195(PHI_temporary_variable1193_0,PHI_temporary_variable1193_2,env,globals)) != KStream.theEmptyStream  ){
            env = env.adjoin((Frame) PHI_temporary_variable1193_1.getHead());
            return env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m52);
        }
        // Only reached when the term did not have exactly one argument.
        if((PHI_temporary_variable1193_1 = z1197(PHI_temporary_variable1193_0,PHI_temporary_variable1193_2,env,globals)) != KStream.theEmptyStream){

            env = env.adjoin((Frame) PHI_temporary_variable1193_1.getHead());
            return env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m52);
        }
        PHI_temporary_variable1193_1 = PairFrame.nil;
        // No arguments, or more than two, leave both matchers empty, giving Compound.nil.
        return  Compound.nil;
    }
    public Flowable z1197 (Sexp exp,Frame cframe,Environment env,Globals globals){
        // A null from the functor check means the functor differs from z127; otherwise the
        // argument list after the functor goes to m196.
        if( (  exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp) pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127 )  ) != null ) return m196(((Compound) exp).cdr,cframe,env,globals);
        return  KStream.theEmptyStream;
    }
    public Flowable m196 (Compound exp,Frame cframe,Environment env,Globals globals){
        // Example: arguments (x y) give m20=x, z149=y; any other length yields the empty stream.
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
    public Flowable z1195 (Sexp exp,Frame cframe,Environment env,Globals globals){
        if( (  exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp) pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127 )  ) != null ) return m194(((Compound) exp).cdr,cframe,env,globals);
        return  KStream.theEmptyStream;
    }
    public Flowable m194 (Compound exp,Frame cframe,Environment env,Globals globals){
        // Exactly one argument is tested structurally rather than with Length: the list must be
        // non-empty and its cdr must be Compound.nil. Example: (x) binds m20=x, while () or (x y)
        // return the empty stream.
        if(((object) exp ) != Compound.nil && ((object) exp.cdr) == Compound.nil){
            cframe = cframe.addBinding(	new Binding(	pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20 , (Flowable) exp.car)	);
            return cframe;
        }
        return  KStream.theEmptyStream;
    }
}
}
