/*
 * Builds the primitives type constructor, whose body execution fills an environment with a hash
 * table and a group of operation objects bound to symbol names. The constructor itself only
 * registers the instance under primtypes. The table and the operations are created later, when
 * execbody is called, and they are bound in the environment passed to execbody rather than the one
 * stored at construction. Matching follows the same empty-compound rule as the operator
 * constructors.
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
  public class PrimitiveTypesConstructor: TypeConstructor {
    /// <summary>
    /// The new instance is bound under functor after its constructor has already bound it under
    /// primtypes.
    /// </summary>
    public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineInEnvironment(SymbolAtom functor, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)  => env.defineVariable(functor,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new PrimitiveTypesConstructor(env,globals));
    public override void execbody(Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // Precondition: makehash-equal must already be bound in env, because it is looked up and
      // applied with an empty argument list and a null second argument. Its result becomes the
      // *primitives* value, which is defined before any operation object is created.
      env.defineVariable(Symbols.PrimitivesSymbol,(env.lookupVariable(Symbols.MakeHashEqualSymbol).apply((Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals)));
      // The integer given to each operation class is the only argument that varies, so instances
      // of one class differ only by that number. Every instance receives the same env and globals.
      env.defineVariable(Symbols.CountSymbol,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new HashTableStateOperation(0, env, globals));
      env.defineVariable(Symbols.ClearTableSymbol,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new HashTableStateOperation(1, env, globals));
      env.defineVariable(Symbols.LoadTableSymbol,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new HashTableStateOperation(2, env, globals));
      env.defineVariable(Symbols.RehashSymbol,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new HashTableStateOperation(7, env, globals));
      env.defineVariable(Symbols.RehashSymbol,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new ConditionalClosure(0, env, globals));
      env.defineVariable(Symbols.RehashSymbol,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new ConditionalClosure(1, env, globals));
      env.defineVariable(Symbols.BoundPredicateSymbol,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new ConditionalClosure(2, env, globals));
      env.defineVariable(Symbols.ConvertClassSymbol,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new ConditionalClosure(3, env, globals));
      env.defineVariable(Symbols.ConvertClassSymbol,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new MatchClosure(0, env, globals));
      env.defineVariable(Symbols.SearchExtSymbolTableSymbol,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new MatchClosure(1, env, globals));
      env.defineVariable(Symbols.BoundToSymbol,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new MatchClosure(2, env, globals));
      env.defineVariable(Symbols.IsInfixPredicateSymbol,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new MatchClosure(3, env, globals));
      // EvalClosure instances are bound under tostring and writeme.
      env.defineVariable(Symbols.ToStringSymbol,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new EvalClosure(0, env, globals));
      env.defineVariable(Symbols.WriteMeSymbol,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new EvalClosure(3, env, globals));
      // FindHashOperation instances are bound under find-hash and reload-table. They are the last
      // definitions made by this body.
      env.defineVariable(Symbols.FindHashSymbol,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new FindHashOperation(0, env, globals));
      env.defineVariable(Symbols.ReloadTableSymbol,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new FindHashOperation(1, env, globals));
    }
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Compound  exp, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // Same rule as the operator constructors: only the nil compound matches, giving an empty
      // frame, and anything else gives the empty stream.
      Frame infinitives = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) { return infinitives;
      } else { return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
    }
    /// <summary>
    /// The base receives the primitives symbol, while the type tag and the self-binding use
    /// primtypes, so the two names differ.
    /// </summary>
    public PrimitiveTypesConstructor(Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g): base(Symbols.PrimitivesTableSymbol) {      
      env = e;
      globals = g;
      this.type = Symbols.PrimTypesSymbol;      
      env.defineVariable(Symbols.PrimTypesSymbol,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)this);
    }
  }
}    
