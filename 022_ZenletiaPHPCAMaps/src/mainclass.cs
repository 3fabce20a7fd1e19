/*
 * Starts a Kablok runtime program. Main turns the command-line strings into a list, and mainmethod
 * creates the globals and user environment once and binds that list. It then defines a program
 * variable holding a ProgramClosureAtom with id 0 and forces all solutions of the result. Applied
 * to an empty argument list, the closure yields the nil compound. Any other list yields the empty
 * stream, the given symbol, or an exception.
 */
namespace Zenletia.PHPCA.Maps
{
   using Zenletia.Kablok.Runtime.evaluator;
   using Zenletia.Kablok.Runtime.evaluator.environments;
   using Zenletia.Kablok.Runtime.evaluator.streams;
   using Zenletia.Kablok.Runtime.exceptions;
   using Zenletia.Kablok.Runtime.parser;
   using Zenletia.Kablok.Runtime.parser.sexpressions;
   using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
   using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
   using Zenletia.Kablok.Runtime.utils;
   using Zenletia.PHPCA.Maps.StringFunctionTables;
   [System.Serializable]
   public class ProgramClosureAtom : ClosureAtom
   {
      /// <summary>
      /// Both arguments are ignored and Compound.nil is always returned, so the environment that
      /// apply builds for this call is not read here.
      /// </summary>
      public Flowable EmptyCompoundFlow(Environment env, Globals globals)
      {
         return Compound.nil;
      }
      private int closureid = 0;
      public ProgramClosureAtom(int cid, Environment env, Globals globals) : 
            base(env)
      {
         closureid = cid;
      }
      public override Flowable apply(Compound args, Flowable exp, Globals globals)
      {
         Flowable result = null;
         Flowable frame = null;
         // Only id 0 has a case. An empty argument list yields the nil compound, and any other
         // list sets the frame to the empty stream for the checks below.
         switch (closureid)
         {
            case 0:
            {
               if (args == Compound.nil)
               {
                  frame = PairFrame.nil;
                  result = EmptyCompoundFlow(env.adjoin((Frame)frame.getHead()), globals);
               }
               else
               {
                  frame = KStream.theEmptyStream;
               }
               break;
            }
         }
         // The call-operator test must come first, because that symbol is itself a SymbolAtom.
         // Testing the type first would return the symbol instead of the empty stream. Any
         // expression that is not a symbol throws.
         if (frame == KStream.theEmptyStream)
         {
            if (exp == WellKnownSymbols.CallOperatorSymbol)
            {
               result = KStream.theEmptyStream;
            }
            else
            {
               if (exp is SymbolAtom)
               {
                  result = (Flowable)exp;
               }
               else
               {
                  throw new OutOfTheLanguageException(exp);
               }
            }
         }
         return result;
      }
   }
   [System.Serializable]
   public class WellKnownSymbols
   {
      public static SymbolAtom ProgramVariableSymbol = SymbolTable.getSymbol("foo");
      public static SymbolAtom CommandLineArgumentsSymbol = SymbolTable.getSymbol("*command-line-arguments*");
      public static SymbolAtom CallOperatorSymbol = SymbolTable.getSymbol("callxoperator");
   }
   [System.Serializable]
   public class EmptyMapHolder
   {
   }
   [System.Serializable]
   public class mainclass : MainBase
   {
      public override Flowable mainmethod(SegmentAtom arguments)
      {
         // Setup runs only while both fields are still null, so later calls reuse the same
         // environment and do not rebind the arguments.
         if (globals == null && env == null)
         {
            globals = new Globals();
            globals.reinitializeKablok();
            env = globals.THE_USER_ENVIRONMENT;
            env.addBinding(new Binding(WellKnownSymbols.CommandLineArgumentsSymbol, arguments));
         }
         return ((Sexp)env.defineVariable(WellKnownSymbols.ProgramVariableSymbol, new ProgramClosureAtom(0, env, globals))).forceAllSolutions();
      }
      public static void Main(string[] args)
      {
         Compound arguments = Compound.nil;
         // Prepending builds the list backwards: for args a, b the loop gives (b a), and reverse
         // restores (a b).
         for (int i = 0; i < args.Length; i++)
         {
            arguments = new Compound(new StringAtom(args[i]), arguments);
         }
         arguments = arguments.reverse();
         new mainclass().mainmethod(new SegmentAtom(arguments, Compound.nil));
      }
   }
}
