/*
 * Turns an integer label into a Flowable by dispatching on that label, and each label stands for
 * one branch of a conditional. Half of the labels hand off to a sibling method of this partial
 * class, which receives the same environment and globals. The others build their result inline as
 * a chain of nested applications of functions looked up in the environment, with constant atoms
 * and one-element argument lists as leaves. Two argument lists used as leaves are built lazily and
 * stored on shared fields reached through the Names alias, so every branch and every later call
 * reuses them.
 */
using System;

using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

using Names = Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq;

namespace Zenletia.PHPCA.Maps
{

  [System.Serializable]
  public partial class dummypackage_dummyclass_header : ClosureAtom
  {
    /// <summary>
    /// Each label has its own case, so lookups and applications run only for the selected branch.
    /// The environment is read through lookupVariable every time, never cached locally, so the
    /// result reflects whatever bindings env holds at call time. Every inline apply passes null as
    /// its second argument and the caller's globals as its third.
    /// </summary>
    public override Flowable ifmethod(int label, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
    {
      // Stays null when no case matches, so a label outside 1 through 30 makes the method return
      // null rather than throw.
      Flowable x = null;
      // Labels fall into a few groups. Cases 1–4, 9–14 and 19–24 and 29–30 delegate to another
      // method. Cases 5, 7, 15, 17, 25 and 27 use a single-wrap shape, and cases 6, 8, 16, 18, 26
      // and 28 use a triple-wrap shape.
      switch (label)
      {
        // The delegating cases return the sibling method's Flowable unchanged.
        case 29:
          x = z195(env, globals);
          break;

        case 30:
          x = m102(env, globals);
          break;

        case 27:
        {
          // Single-wrap shape: the result is outer applied to a two-element list. The first
          // element is middle applied to (inner's result, z181), and the second is the result of
          // an m34 over m82 over m36 lookup chain.
          Flowable outer = env.lookupVariable(Names.xxxx.z129);
          Flowable middle = env.lookupVariable(Names.xxxx.m30);
          Flowable inner = env.lookupVariable(Names.xxxx.m12);
          // The one-element list holding z169 is created on first use and stored back on the
          // shared field. After that, every single-wrap case in any call passes the same Compound
          // instance to inner.
          Compound args = Names.xxxxx.m70;
          // Only a null field triggers construction, so the list is built at most once per field
          // lifetime unless something else resets it.
          if (args == null)
          {
            args = new Compound(Names.xxxxx.z169, Compound.nil);
            Names.xxxxx.m70 = args;
          }
          // C# evaluates arguments left to right, so inner runs before middle, and middle runs
          // before the m34, m82 and m36 lookups inside the second argument. Each crossCons onto
          // Compound.nil makes a one-element list with its receiver at the head. For example,
          // X.crossCons(Y.crossCons(Compound.nil)) gives the two-element list (X Y).
          x = outer.apply(
            middle.apply(inner.apply(args, null, globals).crossCons(Names.xxxxx.z181.crossCons(Compound.nil)), null, globals)
              .crossCons(env.lookupVariable(Names.xxxx.m34).apply(
                env.lookupVariable(Names.xxxx.m82).apply(env.lookupVariable(Names.xxxx.m36).crossCons(Compound.nil), null, globals)
                  .crossCons(Compound.nil), null, globals).crossCons(Compound.nil)),
            null, globals);
          // Breaking here keeps the single-wrap result from being overwritten by a later case.
          break;
        }

        // Triple-wrap shape: inner's result passes through m30 three times, and each pass adds one
        // trailing constant. The constants added are m76, then z169, then z181. Only then is the
        // value paired with the m34 chain and handed to outer.
        case 28:
        {
          Flowable outer = env.lookupVariable(Names.xxxx.z129);
          // third, second and first all look up the same name, so they hold the same binding.
          // Separate locals only label the nesting depth in the expression below.
          Flowable third = env.lookupVariable(Names.xxxx.m30);
          Flowable second = env.lookupVariable(Names.xxxx.m30);
          Flowable first = env.lookupVariable(Names.xxxx.m30);
          Flowable inner = env.lookupVariable(Names.xxxx.m12);
          // This cached list holds m74 and is distinct from the z169 list used by the single-wrap
          // cases. The two shapes share no cached argument list.
          Compound args = Names.xxxxx.z175;
          if (args == null)
          {
            args = new Compound(Names.xxxxx.m74, Compound.nil);
            Names.xxxxx.z175 = args;
          }
          // Innermost first: inner(m74-list) gives r0, and first(r0, m76) gives r1. Then
          // second(r1, z169) gives r2, and third(r2, z181) gives r3. Finally outer is called on
          // (r3, m34-chain result).
          x = outer.apply(
            third.apply(
              second.apply(
                first.apply(inner.apply(args, null, globals).crossCons(Names.xxxxx.m76.crossCons(Compound.nil)), null, globals)
                  .crossCons(Names.xxxxx.z169.crossCons(Compound.nil)), null, globals)
                .crossCons(Names.xxxxx.z181.crossCons(Compound.nil)), null, globals)
              .crossCons(env.lookupVariable(Names.xxxx.m34).apply(
                env.lookupVariable(Names.xxxx.m82).apply(env.lookupVariable(Names.xxxx.m36).crossCons(Compound.nil), null, globals)
                  .crossCons(Compound.nil), null, globals).crossCons(Compound.nil)),
            null, globals);
          break;
        }

        // Same single-wrap expression as case 27, and it produces the same value for the same
        // environment.
        case 25:
        {
          Flowable outer = env.lookupVariable(Names.xxxx.z129);
          Flowable middle = env.lookupVariable(Names.xxxx.m30);
          Flowable inner = env.lookupVariable(Names.xxxx.m12);
          Compound args = Names.xxxxx.m70;
          if (args == null)
          {
            args = new Compound(Names.xxxxx.z169, Compound.nil);
            Names.xxxxx.m70 = args;
          }
          x = outer.apply(
            middle.apply(inner.apply(args, null, globals).crossCons(Names.xxxxx.z181.crossCons(Compound.nil)), null, globals)
              .crossCons(env.lookupVariable(Names.xxxx.m34).apply(
                env.lookupVariable(Names.xxxx.m82).apply(env.lookupVariable(Names.xxxx.m36).crossCons(Compound.nil), null, globals)
                  .crossCons(Compound.nil), null, globals).crossCons(Compound.nil)),
            null, globals);
          break;
        }

        // Same triple-wrap expression as case 28.
        case 26:
        {
          Flowable outer = env.lookupVariable(Names.xxxx.z129);
          Flowable third = env.lookupVariable(Names.xxxx.m30);
          Flowable second = env.lookupVariable(Names.xxxx.m30);
          Flowable first = env.lookupVariable(Names.xxxx.m30);
          Flowable inner = env.lookupVariable(Names.xxxx.m12);
          Compound args = Names.xxxxx.z175;
          if (args == null)
          {
            args = new Compound(Names.xxxxx.m74, Compound.nil);
            Names.xxxxx.z175 = args;
          }
          x = outer.apply(
            third.apply(
              second.apply(
                first.apply(inner.apply(args, null, globals).crossCons(Names.xxxxx.m76.crossCons(Compound.nil)), null, globals)
                  .crossCons(Names.xxxxx.z169.crossCons(Compound.nil)), null, globals)
                .crossCons(Names.xxxxx.z181.crossCons(Compound.nil)), null, globals)
              .crossCons(env.lookupVariable(Names.xxxx.m34).apply(
                env.lookupVariable(Names.xxxx.m82).apply(env.lookupVariable(Names.xxxx.m36).crossCons(Compound.nil), null, globals)
                  .crossCons(Compound.nil), null, globals).crossCons(Compound.nil)),
            null, globals);
          break;
        }

        // Cases 23 through 20 each forward to a sibling method; the label-to-method pairing is the
        // only thing that distinguishes them.
        case 23:
          x = m100(env, globals);
          break;

        case 24:
          x = z1101(env, globals);
          break;

        case 21:
          x = m96(env, globals);
          break;

        case 22:
          x = z199(env, globals);
          break;

        case 19:
          x = m86(env, globals);
          break;

        case 20:
          x = m92(env, globals);
          break;

        // Single-wrap again, identical to cases 25 and 27, including the reads of the m36 binding.
        case 17:
        {
          Flowable outer = env.lookupVariable(Names.xxxx.z129);
          Flowable middle = env.lookupVariable(Names.xxxx.m30);
          Flowable inner = env.lookupVariable(Names.xxxx.m12);
          Compound args = Names.xxxxx.m70;
          if (args == null)
          {
            args = new Compound(Names.xxxxx.z169, Compound.nil);
            Names.xxxxx.m70 = args;
          }
          x = outer.apply(
            middle.apply(inner.apply(args, null, globals).crossCons(Names.xxxxx.z181.crossCons(Compound.nil)), null, globals)
              .crossCons(env.lookupVariable(Names.xxxx.m34).apply(
                env.lookupVariable(Names.xxxx.m82).apply(env.lookupVariable(Names.xxxx.m36).crossCons(Compound.nil), null, globals)
                  .crossCons(Compound.nil), null, globals).crossCons(Compound.nil)),
            null, globals);
          break;
        }

        // Triple-wrap again, identical to cases 26 and 28.
        case 18:
        {
          Flowable outer = env.lookupVariable(Names.xxxx.z129);
          Flowable third = env.lookupVariable(Names.xxxx.m30);
          Flowable second = env.lookupVariable(Names.xxxx.m30);
          Flowable first = env.lookupVariable(Names.xxxx.m30);
          Flowable inner = env.lookupVariable(Names.xxxx.m12);
          Compound args = Names.xxxxx.z175;
          if (args == null)
          {
            args = new Compound(Names.xxxxx.m74, Compound.nil);
            Names.xxxxx.z175 = args;
          }
          x = outer.apply(
            third.apply(
              second.apply(
                first.apply(inner.apply(args, null, globals).crossCons(Names.xxxxx.m76.crossCons(Compound.nil)), null, globals)
                  .crossCons(Names.xxxxx.z169.crossCons(Compound.nil)), null, globals)
                .crossCons(Names.xxxxx.z181.crossCons(Compound.nil)), null, globals)
              .crossCons(env.lookupVariable(Names.xxxx.m34).apply(
                env.lookupVariable(Names.xxxx.m82).apply(env.lookupVariable(Names.xxxx.m36).crossCons(Compound.nil), null, globals)
                  .crossCons(Compound.nil), null, globals).crossCons(Compound.nil)),
            null, globals);
          break;
        }

        case 15:
        {
          Flowable outer = env.lookupVariable(Names.xxxx.z129);
          Flowable middle = env.lookupVariable(Names.xxxx.m30);
          Flowable inner = env.lookupVariable(Names.xxxx.m12);
          Compound args = Names.xxxxx.m70;
          if (args == null)
          {
            args = new Compound(Names.xxxxx.z169, Compound.nil);
            Names.xxxxx.m70 = args;
          }
          x = outer.apply(
            middle.apply(inner.apply(args, null, globals).crossCons(Names.xxxxx.z181.crossCons(Compound.nil)), null, globals)
              .crossCons(env.lookupVariable(Names.xxxx.m34).apply(
                env.lookupVariable(Names.xxxx.m82).apply(env.lookupVariable(Names.xxxx.m36).crossCons(Compound.nil), null, globals)
                  .crossCons(Compound.nil), null, globals).crossCons(Compound.nil)),
            null, globals);
          break;
        }

        case 16:
        {
          Flowable outer = env.lookupVariable(Names.xxxx.z129);
          Flowable third = env.lookupVariable(Names.xxxx.m30);
          Flowable second = env.lookupVariable(Names.xxxx.m30);
          Flowable first = env.lookupVariable(Names.xxxx.m30);
          Flowable inner = env.lookupVariable(Names.xxxx.m12);
          Compound args = Names.xxxxx.z175;
          if (args == null)
          {
            args = new Compound(Names.xxxxx.m74, Compound.nil);
            Names.xxxxx.z175 = args;
          }
          x = outer.apply(
            third.apply(
              second.apply(
                first.apply(inner.apply(args, null, globals).crossCons(Names.xxxxx.m76.crossCons(Compound.nil)), null, globals)
                  .crossCons(Names.xxxxx.z169.crossCons(Compound.nil)), null, globals)
                .crossCons(Names.xxxxx.z181.crossCons(Compound.nil)), null, globals)
              .crossCons(env.lookupVariable(Names.xxxx.m34).apply(
                env.lookupVariable(Names.xxxx.m82).apply(env.lookupVariable(Names.xxxx.m36).crossCons(Compound.nil), null, globals)
                  .crossCons(Compound.nil), null, globals).crossCons(Compound.nil)),
            null, globals);
          break;
        }

        // Cases 13 through 10 forward to sibling methods in the same way as the earlier delegating
        // group.
        case 13:
          x = m90(env, globals);
          break;

        case 14:
          x = z191(env, globals);
          break;

        case 11:
          x = m88(env, globals);
          break;

        case 12:
          x = z189(env, globals);
          break;

        case 9:
          x = m64(env, globals);
          break;

        case 10:
          x = m80(env, globals);
          break;

        // Single-wrap shape with one difference from cases 15, 17, 25 and 27. The innermost lookup
        // fed to m82 reads z121 instead of m36, so only that leaf value changes.
        case 7:
        {
          Flowable outer = env.lookupVariable(Names.xxxx.z129);
          Flowable middle = env.lookupVariable(Names.xxxx.m30);
          Flowable inner = env.lookupVariable(Names.xxxx.m12);
          Compound args = Names.xxxxx.m70;
          if (args == null)
          {
            args = new Compound(Names.xxxxx.z169, Compound.nil);
            Names.xxxxx.m70 = args;
          }
          // Apart from the z121 leaf near the end, this expression and its evaluation order match
          // the single-wrap cases above.
          x = outer.apply(
            middle.apply(inner.apply(args, null, globals).crossCons(Names.xxxxx.z181.crossCons(Compound.nil)), null, globals)
              .crossCons(env.lookupVariable(Names.xxxx.m34).apply(
                env.lookupVariable(Names.xxxx.m82).apply(env.lookupVariable(Names.xxxx.z121).crossCons(Compound.nil), null, globals)
                  .crossCons(Compound.nil), null, globals).crossCons(Compound.nil)),
            null, globals);
          break;
        }

        // Triple-wrap shape, again reading z121 instead of m36 for the innermost argument of m82.
        case 8:
        {
          Flowable outer = env.lookupVariable(Names.xxxx.z129);
          Flowable third = env.lookupVariable(Names.xxxx.m30);
          Flowable second = env.lookupVariable(Names.xxxx.m30);
          Flowable first = env.lookupVariable(Names.xxxx.m30);
          Flowable inner = env.lookupVariable(Names.xxxx.m12);
          Compound args = Names.xxxxx.z175;
          if (args == null)
          {
            args = new Compound(Names.xxxxx.m74, Compound.nil);
            Names.xxxxx.z175 = args;
          }
          x = outer.apply(
            third.apply(
              second.apply(
                first.apply(inner.apply(args, null, globals).crossCons(Names.xxxxx.m76.crossCons(Compound.nil)), null, globals)
                  .crossCons(Names.xxxxx.z169.crossCons(Compound.nil)), null, globals)
                .crossCons(Names.xxxxx.z181.crossCons(Compound.nil)), null, globals)
              .crossCons(env.lookupVariable(Names.xxxx.m34).apply(
                env.lookupVariable(Names.xxxx.m82).apply(env.lookupVariable(Names.xxxx.z121).crossCons(Compound.nil), null, globals)
                  .crossCons(Compound.nil), null, globals).crossCons(Compound.nil)),
            null, globals);
          break;
        }

        // Case 5 repeats case 7 exactly, including the z121 leaf.
        case 5:
        {
          Flowable outer = env.lookupVariable(Names.xxxx.z129);
          Flowable middle = env.lookupVariable(Names.xxxx.m30);
          Flowable inner = env.lookupVariable(Names.xxxx.m12);
          Compound args = Names.xxxxx.m70;
          if (args == null)
          {
            args = new Compound(Names.xxxxx.z169, Compound.nil);
            Names.xxxxx.m70 = args;
          }
          x = outer.apply(
            middle.apply(inner.apply(args, null, globals).crossCons(Names.xxxxx.z181.crossCons(Compound.nil)), null, globals)
              .crossCons(env.lookupVariable(Names.xxxx.m34).apply(
                env.lookupVariable(Names.xxxx.m82).apply(env.lookupVariable(Names.xxxx.z121).crossCons(Compound.nil), null, globals)
                  .crossCons(Compound.nil), null, globals).crossCons(Compound.nil)),
            null, globals);
          break;
        }

        // Case 6 repeats case 8 exactly.
        case 6:
        {
          Flowable outer = env.lookupVariable(Names.xxxx.z129);
          Flowable third = env.lookupVariable(Names.xxxx.m30);
          Flowable second = env.lookupVariable(Names.xxxx.m30);
          Flowable first = env.lookupVariable(Names.xxxx.m30);
          Flowable inner = env.lookupVariable(Names.xxxx.m12);
          Compound args = Names.xxxxx.z175;
          if (args == null)
          {
            args = new Compound(Names.xxxxx.m74, Compound.nil);
            Names.xxxxx.z175 = args;
          }
          x = outer.apply(
            third.apply(
              second.apply(
                first.apply(inner.apply(args, null, globals).crossCons(Names.xxxxx.m76.crossCons(Compound.nil)), null, globals)
                  .crossCons(Names.xxxxx.z169.crossCons(Compound.nil)), null, globals)
                .crossCons(Names.xxxxx.z181.crossCons(Compound.nil)), null, globals)
              .crossCons(env.lookupVariable(Names.xxxx.m34).apply(
                env.lookupVariable(Names.xxxx.m82).apply(env.lookupVariable(Names.xxxx.z121).crossCons(Compound.nil), null, globals)
                  .crossCons(Compound.nil), null, globals).crossCons(Compound.nil)),
            null, globals);
          break;
        }

        // Cases 3, 4, 1 and 2 delegate like the other forwarding cases; each passes env and
        // globals through untouched.
        case 3:
          x = m78(env, globals);
          break;

        case 4:
          x = z179(env, globals);
          break;

        case 1:
          x = z165(env, globals);
          break;

        case 2:
          x = z173(env, globals);
          break;
      }
      // A single exit returns whichever branch's value was assigned, or null for an unmatched
      // label.
      return x;
    }
  }
}
