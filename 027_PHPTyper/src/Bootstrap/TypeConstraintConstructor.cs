/*
 * Builds the constructor for entry patterns. It matches a two-element compound whose first element
 * has type tconstraint and whose second has type opertype, and binds them under type and optype in
 * a new frame. Creating an instance registers it under primentry, and DefineInEnvironment binds it
 * again under the given functor.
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
using Binding = Zenletia.Kablok.Runtime.evaluator.environments.Binding;
  using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
  
  [Serializable]
  public class TypeConstraintConstructor: TypeConstructor {
    /// <summary>
    /// The self-binding under primentry happens inside the constructor, before this functor
    /// binding.
    /// </summary>
    public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineInEnvironment(SymbolAtom functor, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)  => env.defineVariable(functor,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new TypeConstraintConstructor(env,globals));
    public override void execbody(Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    }
    
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Compound exp, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Frame infinitives = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      // Any length other than two fails at once with the empty stream; a three-element list, for
      // example, never reaches the type checks.
      if (exp.Length() == 2            ) {
      // The first element is tested with AMHelper.isType against tconstraint. On success it is
      // added to the frame as type; otherwise the whole match fails, and the partly built frame is
      // discarded.
      if (AMHelper.isType(Symbols.TypeConstraintSymbol, exp.car, env, globals))                 infinitives = infinitives.addBinding(new Binding(Symbols.TypeSymbol, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));else { return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
                    exp = exp.cdr as Compound;
      // After advancing to the second element, the code requires it to have type opertype, the tag
      // the operator constructors give themselves, and binds it as optype. Example: for a list (c
      // o) that passes both checks, the result is a frame binding type to c and optype to o.
      if (AMHelper.isType(Symbols.OperTypeSymbol, exp.car, env, globals))                 infinitives = infinitives.addBinding(new Binding(Symbols.OperatorTypeSymbol, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));else { return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
                    exp = exp.cdr as Compound;
        return infinitives;
      } else { return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
    }
    /// <summary>
    /// The base symbol is entry, while the type tag and the self-binding use primentry.
    /// </summary>
    public TypeConstraintConstructor(Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g): base(Symbols.EntrySymbol) {      
      env = e;
      globals = g;
      this.type = Symbols.PrimEntrySymbol;      
      env.defineVariable(Symbols.PrimEntrySymbol,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)this);
    }
  }
}    
