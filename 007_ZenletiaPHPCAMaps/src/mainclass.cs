/*
 * Builds a Kablok list from the command-line strings, prepares the runtime environment once, binds
 * the arguments there, then defines a call closure and returns the result of forcing it. Main
 * creates the list; mainmethod reuses existing globals and environment on later calls.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.vars;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.collections;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.tasks;
namespace Zenletia.PHPCA.Maps
{
	[Serializable]
	public class mainclass:MainBase
	{
		override public Flowable mainmethod(SegmentAtom arguments)
		{
			// Setup runs only when both fields are null.
			if(globals==null && env==null)
			{
				globals = new Globals();
				globals.reinitializeKablok();
				this.env = globals.THE_USER_ENVIRONMENT;
				env.addBinding(new Binding(OperatorSymbols.CommandLineArguments,arguments));
			}
			return ((Sexp)env.defineVariable(OperatorSymbols.FooSymbol,new CallClosure(0,env,globals))).forceAllSolutions();
		}

		public static void Main(string[] args)
		{
			Compound xlist = Compound.nil;
			for(int i = 0;i<args.Length;i++)
				xlist = new Compound(new StringAtom(args[i]),xlist);
			// Prepending reverses the order, so args a,b first give (b a); reversing restores (a
			// b).
			xlist = xlist.reverse();
			new mainclass().mainmethod(new SegmentAtom(xlist,Compound.nil));
		}
	}
}
