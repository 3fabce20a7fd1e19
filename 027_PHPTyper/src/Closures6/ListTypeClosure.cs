/*
 * Holds four closure bodies selected by closureid, plus the branch code for a conditional. Closure
 * 3 accepts one argument that passes the z12755 type test and binds it to m2614. It then runs two
 * chained flatmap steps over the value of z12741; each step is an ifinternalfunction given a pair
 * of labels and this closure, whose ifmethod handles exactly those labels. Closure 2 copies z12645
 * into m2644 before applying z12641. Closures 1 and 0 share one type guard on m2730 but return
 * FALSE and the value of m2644 respectively.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures6
{
    [Serializable]
    public class ListTypeClosure: ClosureAtom
    {
        /// <summary>
        /// Evaluates the expression for a label used by ExpandIfForm, in the environment it is
        /// given. Labels 234 and 233 belong to the first flatmap step, 236 and 235 to the second;
        /// any other label returns null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals) 
        {
            Flowable f = null;
            switch (label){
                case 235:
                    f = 
			env.lookupVariable(KnownSymbols.m2614);
                break;
                case 236:
                    // Applies m2746 to a four-element list: z12747 applied to the value of m2614,
                    // the label TypeLabels.m2748, z12749 applied to the value of m2650, and
                    // TypeLabels.m2750.
                    f = 
			env.lookupVariable(KnownSymbols.m2746).apply(env.lookupVariable(KnownSymbols.z12747).apply(env.lookupVariable(KnownSymbols.m2614).crossCons((Flowable) Compound.nil),null,globals).crossCons(((Sexp) TypeLabels.m2748).crossCons(env.lookupVariable(KnownSymbols.z12749).apply(env.lookupVariable(KnownSymbols.m2650).crossCons((Flowable) Compound.nil),null,globals).crossCons(((Sexp) TypeLabels.m2750).crossCons((Flowable) Compound.nil)))),null,globals);
                break;
                case 233:
                    f = 
			Globals.FALSE;
                break;
                case 234:
                    // Applies z12751 to the two-element list of the values of m2650 and z12651.
                    f = 
			env.lookupVariable(KnownSymbols.z12751).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12651).crossCons((Flowable) Compound.nil)),null,globals);
                break;
            }
           return f;
    	}

    	/// <summary>
    	/// Pattern for closure 3: exactly one argument, which must also pass AMHelper.isType with
    	/// z12755; it is then bound to m2614. A wrong count or a failed test gives the empty
    	/// stream.
    	/// </summary>
    	public Flowable BindSingleVariable(Compound exp, Environment env, Globals globals)
    	{
	    Frame fm = PairFrame.nil;
	    {
		if (exp != Compound.nil && exp.cdr == Compound.nil)
		{
		    if(AMHelper.isType(KnownSymbols.z12755,exp.car,env,globals))
		        fm=fm.addBinding(new Binding(KnownSymbols.m2614,exp.car));
		    else
		        return KStream.theEmptyStream; // Primitive atom type. It does not match.
		    return fm;
		}
		else
		    return KStream.theEmptyStream;
	   }
    	}

    	/// <summary>
    	/// Body of closure 3. The second flatmap works on the stream produced by the first, not on
    	/// the value of z12741 directly, so the order of the two steps matters.
    	/// </summary>
    	public Flowable ExpandIfForm(Environment env, Globals globals)
    	{
	     return
			env.lookupVariable(KnownSymbols.z12741).flatmap(new ifinternalfunction(234, 233, this, env, globals)).flatmap(new ifinternalfunction(236, 235, this, env, globals));
    	}

    	/// <summary>
    	/// Pattern for closure 2: exactly one argument, bound to z12645; any other count gives the
    	/// empty stream.
    	/// </summary>
    	public Flowable BindSingleValue(Compound exp, Environment env, Globals globals)
    	{
	    Frame fm = PairFrame.nil;
	    {
		if (exp != Compound.nil && exp.cdr == Compound.nil)
		{
		    fm=fm.addBinding(new Binding(KnownSymbols.z12645,exp.car));
		    return fm;
		}
		else
		    return KStream.theEmptyStream;
	   }
    	}

    	/// <summary>
    	/// Body of closure 2. The assignment of z12645's value to m2644 is forced with
    	/// forceAllSolutions, so it is evaluated before z12641 is applied to the one-element list
    	/// holding z12645's value.
    	/// </summary>
    	public Flowable CollectSolutions(Environment env, Globals globals)
    	{
	     env.setVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.z12645)).forceAllSolutions();
			
		
		        return env.lookupVariable(KnownSymbols.z12641).apply(env.lookupVariable(KnownSymbols.z12645).crossCons((Flowable) Compound.nil),null,globals);
    	}

    	/// <summary>
    	/// Pattern for closure 1: exactly one argument that passes AMHelper.isType with m2730. It
    	/// binds nothing, so on success the frame is PairFrame.nil; this is the same test as
    	/// ExcludeType.
    	/// </summary>
    	public Flowable RequireNotType(Compound exp, Environment env, Globals globals)
    	{
	    Frame fm = PairFrame.nil;
	    {
		if (exp != Compound.nil && exp.cdr == Compound.nil)
		    if(! AMHelper.isType(KnownSymbols.m2730,exp.car,env,globals))
		            return KStream.theEmptyStream; // Primitive atom type. It does not match.
		    else
		        return fm;
		else
		   return KStream.theEmptyStream;
	   }
    	}

    	/// <summary>
    	/// Body of closure 1: the result is Globals.FALSE whatever the argument was.
    	/// </summary>
    	public Flowable ReturnFalse(Environment env, Globals globals)
    	{
	     return
			Globals.FALSE;
    	}

    	/// <summary>
    	/// Pattern for closure 0, identical to RequireNotType: one argument passing the m2730 test,
    	/// with no bindings added.
    	/// </summary>
    	public Flowable ExcludeType(Compound exp, Environment env, Globals globals)
    	{
	    Frame fm = PairFrame.nil;
	    {
		if (exp != Compound.nil && exp.cdr == Compound.nil)
		    if(! AMHelper.isType(KnownSymbols.m2730,exp.car,env,globals))
		            return KStream.theEmptyStream; // Primitive atom type. It does not match.
		    else
		        return fm;
		else
		   return KStream.theEmptyStream;
	   }
    	}

    	/// <summary>
    	/// Body of closure 0: returns the current value of m2644 from env.
    	/// </summary>
    	public Flowable ReturnResult(Environment env, Globals globals)
    	{
	     return
			env.lookupVariable(KnownSymbols.m2644);
    	}

        /// <summary>
        /// Chooses the pattern and body used by apply; fixed by the constructor.
        /// </summary>
        private int closureid = 0;

        public ListTypeClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Runs the pattern for closureid and, on a match, evaluates the body in env extended with
        /// the frame. Closureid values other than 0 to 3 leave res null.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable res = null;
            Flowable ep = null;
            switch (closureid) {
                case 3:
                   ep = BindSingleVariable(args,env,globals);
                   if(ep != KStream.theEmptyStream)
                          res = ExpandIfForm(env.adjoin((Frame)ep.getHead()),globals);
                break;
                case 2:
                   ep = BindSingleValue(args,env,globals);
                   if(ep != KStream.theEmptyStream)
                          res = CollectSolutions(env.adjoin((Frame)ep.getHead()),globals);
                break;
                case 1:
                   ep = RequireNotType(args,env,globals);
                   if(ep != KStream.theEmptyStream)
                          res = ReturnFalse(env.adjoin((Frame)ep.getHead()),globals);
                break;
                case 0:
                   ep = ExcludeType(args,env,globals);
                   if(ep != KStream.theEmptyStream)
                          res = ReturnResult(env.adjoin((Frame)ep.getHead()),globals);
                break;
            }
            // A failed pattern returns the empty stream when exp is z12789, returns exp itself
            // when it is any other symbol, and otherwise throws OutOfTheLanguageException.
            if(ep == KStream.theEmptyStream)
                if (exp == KnownSymbols.z12789)
                    res = KStream.theEmptyStream;
                else
                    if (exp is SymbolAtom)
                        res = exp; // Symbol
                    else
                        throw new OutOfTheLanguageException(exp);
            return res;
        }
    }
}
