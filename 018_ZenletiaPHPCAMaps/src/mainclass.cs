using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.Maps {
   // " Start Generator UsesCode (mainclass-1004-5-4)".
   using System;
   using Zenletia.Kablok.Runtime.evaluator.environments;
   using Zenletia.Kablok.Runtime.evaluator.streams;
   using Zenletia.Kablok.Runtime;
   using Zenletia.Kablok.Runtime.exceptions;
   using Zenletia.Kablok.Runtime.matcher;
   using Zenletia.Kablok.Runtime.parser;
   using Zenletia.Kablok.Runtime.parser.sexpressions;
   using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
   using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
   // " End Generator UsesCode".
   [Serializable]    //MainBase is defined on Kablok
   public class mainclass : MainBase {
      // " Start Generator UserSection (mainclass-1004-5-4)".
      // " End Generator UserSection".
      public override Flowable mainmethod(SegmentAtom arguments) {
         // " Start Generator Variables (mainclass-1004-5-4)".
         // " End Generator Variables".
         if (/*new first time */ globals == null && env == null) {
             // " Start Generator Initializations (mainclass-1004-5-4)".
            // " End Generator Initializations".
            globals = new Globals();globals.reinitializeKablok();env = globals.THE_USER_ENVIRONMENT;
	    // puts in the env the arguments
	    // " Start Generator globalAdders (mainclass-1004-5-4)".
	    env.addBinding(new Binding(EntrySymbols.CommandLineArgumentsSymbol/*command-line-arguments*/,arguments));
	    // " End Generator globalAdders".
         }
         else ;
         // " Start Generator code (mainclass-1004-5-4)".
         return /* in line: if(first time) */env.defineVariable(/*uparrow*/(SymbolAtom) /*uparrow*/ EntrySymbols.FooSymbol/*foo*/, new MainClosure/*1*/(0, env, globals)).forceAllSolutions();
         // " End Generator code".
      }

     /// <summary>
     /// The arguments are consed in front of one another, which leaves them in reverse order, and
     /// are then reversed back to the original order. For "a b", the list is (b a) before the
     /// reverse and (a b) after it.
     /// </summary>
     public static void Main(string[] args)
     {
      // " Start Generator Variables (mainclass-1004-5-4)".
      Compound listargs = Compound.nil;
      	      {
      		// No arguments leave the list nil, and an empty segment is still passed on.
      		for (int i = 0;i<args.Length;i++) listargs = new Compound(new StringAtom(args[i]),listargs);
      	      }
      	      listargs=listargs.reverse();
      	      // A fresh instance has null globals and env, so mainmethod performs its first-time
      	      // initialisation.
      	      mainclass newsexp = new mainclass();
      // " End Generator Variables".
      // " Start Generator Constructor (mainclass-1004-5-4)".
      newsexp.mainmethod(new SegmentAtom(listargs/*just list args args*/,Compound.nil));
      // " End Generator Constructor".
     }
   }
}
