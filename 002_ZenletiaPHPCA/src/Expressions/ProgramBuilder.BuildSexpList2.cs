/*
 * Builds a fixed cons list of fifty evaluated entries, ending in whatever z120137 returns, and
 * hands it back as a Flowable. Each entry is made by looking up a builtin in env and applying it
 * to an argument list that starts with a SerializableRecord value and continues with results of
 * zero-argument builtin calls. All entries are evaluated first, in source order, and only then is
 * the tail produced and the list assembled back to front. The final order is sixteen integer
 * entries, sixteen object entries, one string entry and seventeen segment entries. The same env
 * and globals are shared by every lookup, every apply call and z120137.
 */
namespace Zenletia.PHPCA.Expressions
{
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;

    public partial class ProgramBuilder : FileBase
    {
        /// <summary>
        /// Takes the environment that resolves every builtin symbol and the globals passed through
        /// to each apply call; both go unchanged to z120137 as well. There is no try/catch, so any
        /// exception from a lookup, an apply or z120137 leaves the method before the list is
        /// assembled.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildSexpList2(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Reads inside out: the IntegerSymbol builtin is applied to an empty argument list
            // (Compound.nil), and its result is consed onto nil to make a one-element list. The
            // record value is consed in front, giving the two-element argument list (record,
            // integerResult), which is then passed to the ListSymbol builtin. The second argument
            // to apply is null here, as it is in every apply call in this method.
            var integerEntry01 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m20086).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            // Same shape as the entry above. The integer entries differ only in the record field
            // used, from m20086 through z120101. Each entry makes its own IntegerSymbol call and
            // repeats the ListSymbol lookup rather than sharing a result.
            var integerEntry02 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z120087).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var integerEntry03 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m20088).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var integerEntry04 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z120089).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var integerEntry05 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m20090).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var integerEntry06 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z120091).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var integerEntry07 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m20092).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var integerEntry08 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z120093).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var integerEntry09 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m20094).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var integerEntry10 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z120095).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var integerEntry11 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m20096).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var integerEntry12 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z120097).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var integerEntry13 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m20098).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var integerEntry14 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z120099).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var integerEntry15 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m20100).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var integerEntry16 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z120101).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);

            // Object entries follow the integer pattern exactly, except that the second element
            // comes from applying the ObjectSymbol builtin to no arguments. Their record fields
            // run from m20102 through z120117.
            var objectEntry01 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m20102).crossCons(env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var objectEntry02 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z120103).crossCons(env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var objectEntry03 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m20104).crossCons(env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var objectEntry04 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z120105).crossCons(env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var objectEntry05 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m20106).crossCons(env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var objectEntry06 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z120107).crossCons(env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var objectEntry07 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m20108).crossCons(env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var objectEntry08 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z120109).crossCons(env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var objectEntry09 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m20110).crossCons(env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var objectEntry10 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z120111).crossCons(env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var objectEntry11 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m20112).crossCons(env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var objectEntry12 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z120113).crossCons(env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var objectEntry13 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m20114).crossCons(env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var objectEntry14 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z120115).crossCons(env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            var objectEntry15 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m20116).crossCons(env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            // A new entry needs both a declaration and a crossCons line below in the matching
            // position. An entry that is declared but never consed is still evaluated, with all
            // its builtin calls, but does not appear in the result.
            var objectEntry16 = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z120117).crossCons(env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);

            // The single string entry is built the same two-element way from m20118 and one call
            // to the StringSymbol builtin. It ends up between the object and segment entries in
            // the final list.
            var stringEntry = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m20118).crossCons(env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);

            // Segment entries call the ListStarSymbol builtin instead and pass four arguments: the
            // record value, Compound.nil as an element, and two separate zero-argument calls to
            // the SegmentSymbol builtin, in that order. Here Compound.nil appears once as the
            // second element and once as the list terminator, so the argument list is (record,
            // nil, segmentResult, segmentResult).
            var segmentEntry01 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.z120119).crossCons(((Sexp)Compound.nil).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals);
            // Same four-argument shape as the entry above. The seventeen segment entries differ
            // only in their record field, running from z120119 to m20136.
            var segmentEntry02 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.z120121).crossCons(((Sexp)Compound.nil).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals);
            var segmentEntry03 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.m20122).crossCons(((Sexp)Compound.nil).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals);
            var segmentEntry04 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.z120123).crossCons(((Sexp)Compound.nil).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals);
            var segmentEntry05 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.m20124).crossCons(((Sexp)Compound.nil).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals);
            var segmentEntry06 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.z120125).crossCons(((Sexp)Compound.nil).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals);
            var segmentEntry07 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.m20126).crossCons(((Sexp)Compound.nil).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals);
            var segmentEntry08 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.z120127).crossCons(((Sexp)Compound.nil).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals);
            var segmentEntry09 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.m20128).crossCons(((Sexp)Compound.nil).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals);
            var segmentEntry10 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.z120129).crossCons(((Sexp)Compound.nil).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals);
            var segmentEntry11 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.m20130).crossCons(((Sexp)Compound.nil).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals);
            var segmentEntry12 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.z120131).crossCons(((Sexp)Compound.nil).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals);
            var segmentEntry13 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.m20132).crossCons(((Sexp)Compound.nil).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals);
            var segmentEntry14 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.z120133).crossCons(((Sexp)Compound.nil).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals);
            var segmentEntry15 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.m20134).crossCons(((Sexp)Compound.nil).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals);
            var segmentEntry16 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.z120135).crossCons(((Sexp)Compound.nil).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals);
            // This is the last of the fifty entries to be evaluated. Every lookup and builtin call
            // above has run by now, in source order, before any list assembly begins.
            var segmentEntry17 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.m20136).crossCons(((Sexp)Compound.nil).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals);

            // The tail is computed only after all fifty entries, so any effect the builtin calls
            // have on env or globals has already happened when z120137 runs. Whatever it returns
            // becomes the end of the list. The entries are consed onto it rather than appended, so
            // its contents are never walked or inspected here.
            Flowable result = z120137(env, globals);
            // The list is assembled back to front: each crossCons puts one entry in front of the
            // list built so far, so the entry consed last ends up first. Tracing the first steps,
            // the list is tail, then (segmentEntry17 . tail), then (segmentEntry16 segmentEntry17
            // . tail).
            result = segmentEntry17.crossCons(result);
            result = segmentEntry16.crossCons(result);
            result = segmentEntry15.crossCons(result);
            result = segmentEntry14.crossCons(result);
            result = segmentEntry13.crossCons(result);
            result = segmentEntry12.crossCons(result);
            result = segmentEntry11.crossCons(result);
            result = segmentEntry10.crossCons(result);
            result = segmentEntry09.crossCons(result);
            result = segmentEntry08.crossCons(result);
            result = segmentEntry07.crossCons(result);
            result = segmentEntry06.crossCons(result);
            result = segmentEntry05.crossCons(result);
            result = segmentEntry04.crossCons(result);
            result = segmentEntry03.crossCons(result);
            result = segmentEntry02.crossCons(result);
            result = segmentEntry01.crossCons(result);
            // After segmentEntry01 is consed, the seventeen segment entries sit in ascending order
            // ahead of the tail. The string entry goes in front of them next.
            result = stringEntry.crossCons(result);
            // Object entries are consed from 16 down to 01 for the same reason, which leaves
            // objectEntry01 first among them and objectEntry16 directly before the string entry.
            result = objectEntry16.crossCons(result);
            result = objectEntry15.crossCons(result);
            result = objectEntry14.crossCons(result);
            result = objectEntry13.crossCons(result);
            result = objectEntry12.crossCons(result);
            result = objectEntry11.crossCons(result);
            result = objectEntry10.crossCons(result);
            result = objectEntry09.crossCons(result);
            result = objectEntry08.crossCons(result);
            result = objectEntry07.crossCons(result);
            result = objectEntry06.crossCons(result);
            result = objectEntry05.crossCons(result);
            result = objectEntry04.crossCons(result);
            result = objectEntry03.crossCons(result);
            result = objectEntry02.crossCons(result);
            result = objectEntry01.crossCons(result);
            // Integer entries are consed last and therefore come first in the result. Reordering
            // any of these crossCons lines changes the position of each affected entry in the
            // returned list.
            result = integerEntry16.crossCons(result);
            result = integerEntry15.crossCons(result);
            result = integerEntry14.crossCons(result);
            result = integerEntry13.crossCons(result);
            result = integerEntry12.crossCons(result);
            result = integerEntry11.crossCons(result);
            result = integerEntry10.crossCons(result);
            result = integerEntry09.crossCons(result);
            result = integerEntry08.crossCons(result);
            result = integerEntry07.crossCons(result);
            result = integerEntry06.crossCons(result);
            result = integerEntry05.crossCons(result);
            result = integerEntry04.crossCons(result);
            result = integerEntry03.crossCons(result);
            result = integerEntry02.crossCons(result);
            // integerEntry01 becomes the head. The result is fifty entries followed by the z120137
            // tail: positions 1 to 16 are integer entries, 17 to 32 object entries, 33 the string
            // entry, and 34 to 50 segment entries.
            result = integerEntry01.crossCons(result);
            // The returned Flowable is the head cons of that list. Nothing is cached, so every
            // call rebuilds all fifty entries and repeats every lookup, every builtin call and the
            // call to z120137.
            return result;
        }
    }
}
