/*
 * Static fields hold single shared atom instances: two integer atoms, five string atoms and two
 * compound slots. Every reader of a field gets the same object.
 */
namespace PHPTyper.Bootstrap {
  using Zenletia.Kablok.Runtime.parser;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
  using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
  using Zenletia.Kablok.Runtime.evaluator.environments;
  using Zenletia.Kablok.Runtime.evaluator;
  using Zenletia.Kablok.Runtime.evaluator.streams;
  using Zenletia.Kablok.Runtime.matcher;
  using Zenletia.Kablok.Runtime.parser.sexpressions.ordinals;
  //----------------------------
  using System.Windows.Forms;
  using System;
  
  [Serializable]
  public class Constants{
      /// <summary>
      /// Created once during static initialization of the class; every reader of the field sees
      /// this same atom.
      /// </summary>
      public static IntegerAtom ZeroAtom = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom(0L);
      public static IntegerAtom OneAtom = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom(1L);
      public static StringAtom EmptyString = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("");
      /// <summary>
      /// The text is wrapped unchanged, and no C# code in this class interprets the tilde
      /// sequences; whatever receives the atom handles them.
      /// </summary>
      public static StringAtom NewlineFormat = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("~%");
      public static StringAtom ReportFormat = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("~a ~% [~a] ( ~a : ~a )");
      public static StringAtom LetKeyword = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("let");
      public static StringAtom BindingFormat = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("~%[~s]  ~a : ~s ");
      /// <summary>
      /// Neither compound field has an initializer, so both stay null until code outside this class
      /// assigns them. Read them only after that assignment.
      /// </summary>
      public static Compound  PendingCompound ;
      public static Compound  PendingCompoundList ;
    
    
  }
  
}    
