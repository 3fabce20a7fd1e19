using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.Expressions {
  public partial class ProgramBuilder {
    // Pieces of the chained signature table that the other ProgramBuilder pieces call as their
    // tail and that no file holds. Their entries are lost; each ends the chain with the empty list.
    private Flowable Emit(Environment env, Globals globals) { return Compound.nil; }
    private Flowable BuildExpression11(Environment env, Globals globals) { return Compound.nil; }
    private Flowable BuildProgram4(Environment env, Globals globals) { return Compound.nil; }
    private Flowable BuildTree2(Environment env, Globals globals) { return Compound.nil; }
    private Flowable BuildProgram17(Environment env, Globals globals) { return Compound.nil; }
    private Flowable m18624(Environment env, Globals globals) { return Compound.nil; }
    private Flowable BuildProgram(Environment env, Globals globals) { return Compound.nil; }
    private Flowable TranslateFile(Environment env, Globals globals) { return Compound.nil; }
    private Flowable BuildExpression7(Environment env, Globals globals) { return Compound.nil; }
    private Flowable BuildExpression9(Environment env, Globals globals) { return Compound.nil; }
    private Flowable BuildTree(Environment env, Globals globals) { return Compound.nil; }
    private Flowable EvaluateList2(Environment env, Globals globals) { return Compound.nil; }
    private Flowable z120137(Environment env, Globals globals) { return Compound.nil; }
    private Flowable BuildProgram3(Environment env, Globals globals) { return Compound.nil; }
    private Flowable z118471(Environment env, Globals globals) { return Compound.nil; }
  }
}
