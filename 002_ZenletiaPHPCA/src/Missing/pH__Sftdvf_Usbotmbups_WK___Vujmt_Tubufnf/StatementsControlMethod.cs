using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Vujmt_Tubufnfou_Dpouspm_mtq {
  /// <summary>
  /// Methods of *statements-control* (RuleRunner) whose closures no file of the module holds,
  /// written in the plainest way their callers need, on the block record of the module's
  /// closures (QueryClosure 1 builds it; fields 1 and 2 are the pre- and post-statements):
  /// 0 add-pre-stats and 1 add-post-stats append their arguments to field 1 or 2 of the top
  /// block, unless requests are inhibited (as the module's other add-methods do);
  /// 2 apply-changes gives (%temp-block pre-stats... statement post-stats...) of the top block,
  /// the shape the flow-control rules split (…gmpx_dpouspm_tubufnfout_mtq/RuleClosure6.cs ProcessRule);
  /// 3 disable-inhibit-requests steps the counter back; 4 inhibit-requests? tells whether it is
  /// above zero; 5 commit-log-instruction, which close-block applies to each log instruction
  /// of a block not rolled back, runs an instruction that is a procedure.
  /// </summary>
  [Serializable]
  public class StatementsControlMethod : ClosureAtom {
    private int closureid = 0;
    public StatementsControlMethod(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }

    public override Flowable apply(Compound args, Flowable exp, Globals globals) {
      switch (closureid) {
        case 0: return AddToTopBlock(1, args, globals);
        case 1: return AddToTopBlock(2, args, globals);
        case 2:
          if (args == Compound.nil || args.cdr != Compound.nil) break;
          return ApplyChanges(args.car);
        case 3:
          if (args != Compound.nil) break;
          return env.setVariable(Symbols.z122579, env.lookupVariable(Symbols.Minus).apply(Compound.list(env.lookupVariable(Symbols.z122579).getHead(), ExpressionSource.One), null, globals).getHead());
        case 4:
          if (args != Compound.nil) break;
          return env.lookupVariable(Symbols.GreaterThan).apply(Compound.list(env.lookupVariable(Symbols.z122579).getHead(), ExpressionSource.Zero), null, globals);
        case 5:
          if (args == Compound.nil || args.cdr != Compound.nil) break;
          return args.car is ClosureAtom ? args.car.apply(Compound.nil, null, globals) : args.car;
      }
      if (exp == Symbols.z122599) return KStream.theEmptyStream;
      if (exp is SymbolAtom) return exp;
      throw new OutOfTheLanguageException(new Compound(Symbols.StatementsControl, args));
    }

    /// <summary>The top block of blocks-stack, or null when the stack is empty.</summary>
    Compound TopBlock() {
      SegmentAtom stack = env.lookupVariable(Symbols.z122577).getHead() as SegmentAtom;
      Compound blocks = stack == null ? Compound.nil : stack.segmentValue();
      return blocks == Compound.nil ? null : blocks.car as Compound;
    }

    Flowable AddToTopBlock(int field, Compound stats, Globals globals) {
      if (env.lookupVariable(Symbols.z122581).apply(Compound.nil, null, globals).getHead() != Globals.FALSE) return Compound.nil;
      Compound block = TopBlock();
      if (block == null) return Compound.nil;
      Sexp[] fields = ToArray(block);
      fields[field] = env.lookupVariable(Symbols.m22686).apply(Compound.list(fields[field], new SegmentAtom(stats, Compound.nil)), null, globals).getHead();
      Compound rest = ((SegmentAtom)env.lookupVariable(Symbols.z122577).getHead()).segmentValue().cdr;
      return env.setVariable(Symbols.z122577, new SegmentAtom(new Compound(Compound.list(fields), rest), Compound.nil));
    }

    Flowable ApplyChanges(Sexp statement) {
      Compound block = TopBlock();
      Compound pre = Compound.nil, post = Compound.nil;
      if (block != null) {
        Sexp[] fields = ToArray(block);
        pre = Items(fields[1]);
        post = Items(fields[2]);
      }
      Compound tail = new Compound(statement, post);
      Sexp[] preItems = ToArray(pre);
      for (int i = preItems.Length - 1; i >= 0; i--) tail = new Compound(preItems[i], tail);
      return new Compound(Symbols.TempBlockTag, tail);
    }

    static Compound Items(Sexp s) {
      SegmentAtom seg = s as SegmentAtom;
      if (seg != null) return seg.segmentValue();
      return s as Compound ?? Compound.nil;
    }

    static Sexp[] ToArray(Compound c) {
      System.Collections.Generic.List<Sexp> l = new System.Collections.Generic.List<Sexp>();
      for (; c != Compound.nil; c = c.cdr) l.Add(c.car);
      return l.ToArray();
    }
  }
}
