/*
 * Two closure atoms that follow one call path: apply binds the incoming argument list to vars.m8,
 * evalBody reads back its head, matchPattern checks the functor against vars.z127, and
 * matchArguments binds a fixed number of positional arguments into a fresh frame. Each method
 * signals a failed match by returning KStream.theEmptyStream, and evalBody then yields
 * Compound.nil. On success the frame is adjoined to the environment. The first class then returns
 * the value of vars.m52, while the second runs evalAction, which composes calls to functions
 * looked up in that environment.
 */
using System;

using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.simplex;
using Zenletia.Kablok.Runtime.evaluator.ccontinuation;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using functor = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.Functor;
using x = Zenletia.Kablok.Runtime.matcher.MUtils;
using wfeHelper = Zenletia.Kablok.Runtime.matcher.WfeHelper;
using vars = Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx;
using consts = Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx;
namespace Zenletia.PHPCA.Maps
{
	[System.Serializable]
	public class dummypackage_dummyclass_ocisetprefetch : ClosureAtom
	{
	   public dummypackage_dummyclass_ocisetprefetch (Environment env) : base (env) {}
	   public override Flowable apply (Compound args, Flowable exp, Globals globals)
	   {
		  Environment environment = null;
		  // Builds the call environment with the argument list bound under vars.m8, which is where
		  // evalBody reads it back.
		  environment = x.mmpat (vars.m8, args, env);
	       return evalBody(environment, globals);
	   }
 
	 public Flowable evalBody (Environment env, Globals globals)
	 {
		// Only the head of the bound argument list is matched, and any further elements are
		// ignored.
		Sexp a = env.lookupVariable (vars.m8).getHead ();
		 Flowable ret = null;
		 Frame cframe = PairFrame.nil;
		// The check compares against the KStream.theEmptyStream singleton; any other result
		// carries the bindings frame at its head.
		if ((ret = matchPattern (a, cframe, env, globals)) != KStream.theEmptyStream)
		  {
			  env = env.adjoin ((Frame) ret.getHead ());
		 // The lookup runs in the adjoined environment, so bindings from the match frame shadow
		 // outer ones of the same name.
		 return env.lookupVariable (vars.m52);
		}
		else
		return Compound.nil;
	 }
 
	public Flowable  matchPattern (Sexp exp, Frame cframe, Environment env, Globals globals)
		{
      	// A null result means the functor did not match; otherwise the cdr of the returned
      	// compound holds the arguments.
      	if ((exp = wfeHelper.wfeFunctorCheckExpression (exp, (Sexp) vars.z127)) != null)
	    	return matchArguments (((Compound)exp).cdr, cframe, env, globals);
	    	else
			 return KStream.theEmptyStream;
	}

	 public Flowable matchArguments (Compound exp, Frame cframe, Environment env, Globals globals)
	  {
		// Exactly three arguments are required, so (f a b c) binds m20=a, z121=b and m22=c, and
		// any other count fails the match.
		if (exp.Length ()  == 3)
		  {
		    cframe = cframe.addBinding (new Binding (vars.m20, (Flowable) exp.car));
		    exp = exp.cdr;
		    cframe = cframe.addBinding (new Binding (vars.z121, (Flowable) exp.car));
		    exp = exp.cdr;
		    cframe = cframe.addBinding (new Binding (vars.m22, (Flowable) exp.car));
		    exp = exp.cdr;
		    return cframe;
		  }
		   else
		  return KStream.theEmptyStream;
	    
	  }
  }
	
	[System.Serializable]
	public class dummypackage_dummyclass_ocistatementtype : ClosureAtom
	{
	   public dummypackage_dummyclass_ocistatementtype (Environment env) : base (env) {}
	   public override Flowable apply (Compound args, Flowable exp, Globals globals)
	   {
		  Environment environment = null;
		  environment = x.mmpat (vars.m8, args, env);
	       return evalBody(environment, globals);
	   }
 
	 public Flowable evalBody (Environment env, Globals globals)
	 {
		Sexp a = env.lookupVariable (vars.m8).getHead ();
		 Flowable ret = null;
		 Frame cframe = PairFrame.nil;
		if ((ret = matchPattern (a, cframe, env, globals)) != KStream.theEmptyStream)
		  {
			  env = env.adjoin ((Frame) ret.getHead ());
		return evalAction (env, globals);
		}
		else
		  {
		  return Compound.nil;
		  }
	 }
 
	 public Flowable evalAction (Environment env, Globals globals)
	  {
	    Flowable curValueFromConv = env.lookupVariable (vars.z129);
	    Flowable curConnFromConv = env.lookupVariable (vars.m112);
				// The list holding consts.z1113 is built on first use and cached in a shared
				// static field for later calls.
				if(consts.m114==null)
	    consts.m114 = new Compound((Sexp) consts.z1113,Compound.nil);
	      // All solutions are forced so this call completes eagerly, and its result is discarded.
	      curValueFromConv.apply (
		curConnFromConv.apply (consts.m114, null, globals).crossCons (
				env.lookupVariable (vars.z1115).apply (
		      env.lookupVariable (vars.m116).crossCons (
			Compound.nil), null, globals).crossCons (
		      env.lookupVariable (vars.z1115).apply (
			env.lookupVariable (vars.z1117).crossCons (
			  Compound.nil), null, globals).crossCons (
			Compound.nil))
				),null,globals)
		  .forceAllSolutions ();

	    Flowable outerFn = env.lookupVariable (vars.m34);
	    Flowable joinFn = env.lookupVariable (vars.z135);
	    // Computes z135 applied to (m12 applied to (z1119 applied to ()), z1131); joinFn and
	    // outerFn hold the same lookups that this code repeats inline.
	    Flowable joined =
	      env.lookupVariable (vars.z135).apply (
		env.lookupVariable (vars.m12).apply (
		  env.lookupVariable (vars.z1119).apply (Compound.nil, null, globals).crossCons (
		    Compound.nil), null, globals).crossCons (
		  ((Sexp) consts.z1131).crossCons (Compound.nil)), null, globals);
	    Flowable wrapFn = env.lookupVariable (vars.m12);
				if(consts.z1455==null)
	    consts.z1455 = new Compound((Sexp) consts.m454,Compound.nil);
	    // Returns m34 applied to (z135 applied to (joined, m12 applied to (m454)), z139 applied to
	    // (m36 applied to (z149))).
	    return
	      outerFn.apply (
		joinFn.apply (
		  joined.crossCons (
		    wrapFn.apply (consts.z1455, null, globals).crossCons (
		      Compound.nil)), null, globals).crossCons (
		  env.lookupVariable (vars.z139).apply (
		    env.lookupVariable (vars.m36).apply (
		      env.lookupVariable (vars.z149).crossCons (
			Compound.nil), null, globals).crossCons (
		      Compound.nil), null, globals).crossCons (
		    Compound.nil)), null, globals);
	  }

	 public Flowable matchPattern (Sexp exp, Frame cframe, Environment env, Globals globals)
		{
      	if ((exp = wfeHelper.wfeFunctorCheckExpression (exp, (Sexp) vars.z127)) != null)
	    	return matchArguments (((Compound)exp).cdr, cframe, env, globals);
	    	else
			 return KStream.theEmptyStream;
	}

	public Flowable matchArguments (Compound exp, Frame cframe, Environment env, Globals globals)
	  {
		// This variant takes exactly two arguments, so (f p q) binds m20=p and z149=q, and
		// evalAction later reads z149.
		if (exp.Length () == 2)
		  {
		    cframe = cframe.addBinding (new Binding (vars.m20, (Flowable) exp.car));
		    exp = exp.cdr;
		    cframe = cframe.addBinding (new Binding (vars.z149, (Flowable) exp.car));
		    exp = exp.cdr;
		    return cframe;
		  }
		else
		  return KStream.theEmptyStream;
	  }
  
	
  }

}
