/*
 * Builds a type constructor for the prefix symbol that works like the infix one: it registers
 * itself under opertype, DefineInEnvironment also binds it under a functor, and only the empty
 * compound matches.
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
  using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
  
  [Serializable]
  public class PrefixOperatorTypeConstructor: TypeConstructor {
    /// <summary>
    /// The constructor's self-binding happens first, then the instance is bound under functor, and
    /// defineVariable's result is returned.
    /// </summary>
    public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineInEnvironment(SymbolAtom functor, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)  => env.defineVariable(functor,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new PrefixOperatorTypeConstructor(env,globals));
    /// <summary>
    /// Empty body: executing this constructor defines nothing further.
    /// </summary>
    public override void execbody(Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    }
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Compound  exp, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // Matching gives an empty frame for the nil compound and the empty stream for anything else,
      // so a pattern with any elements fails.
      Frame infinitives = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) { return infinitives;
      } else { return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
    }
    public PrefixOperatorTypeConstructor(Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g): base(Symbols.PrefixSymbol) {      
      env = e;
      globals = g;
      // Both operator constructors bind themselves under the same opertype symbol. Which one a
      // later lookup sees depends on creation order and on how defineVariable treats a repeated
      // name.
      this.type = Symbols.OperTypeSymbol;      
      env.defineVariable(Symbols.OperTypeSymbol,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)this);
    }
  }
}    
