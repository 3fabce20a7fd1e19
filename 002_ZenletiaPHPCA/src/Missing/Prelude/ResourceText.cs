using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.Prelude {
  /// <summary>
  /// The body the closure classes of this folder share when applied to no arguments. Every ids-
  /// name of Prelude/StandardLibrary.cs is bound to one of them, and its callers call it so:
  /// get-string-res applies a non-symbol id with no arguments (Closures2/MigrationLogClosures.cs SegmentClosure
  /// labels 9/10) and hands the text to beginerrormsg as a ~A template (rs-update-status,
  /// Closures2/RelationClosure.cs BuildClosureQuery). The Prelude binds uigetstring
  /// (MessageSymbols.UiGetString) for this, the host's (UIGetString module id). The resource
  /// numbers did not survive, so the class name and the label stand as module and id.
  /// </summary>
  public static class ResourceText {
    public static Flowable Get(ClosureAtom self, int closureid, Globals globals) {
      return self.env.lookupVariable(MessageSymbols.UiGetString).apply(new StringAtom(self.GetType().Name).crossCons(new IntegerAtom(closureid).crossCons(Compound.nil)), null, globals);
    }
  }
}
