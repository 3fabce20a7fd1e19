/*
 * Implements a small hash-table loader as one closure class, where closureid picks the behaviour:
 * counting, clearing or returning the table bound to Primitives, throwing a state value, or
 * loading an initial list of entries through Rehash. Every apply call first pattern-matches its
 * argument list into a Frame of bindings (State, Initials, Key, Keys, Value, Rest). It then runs
 * the clause body in the closure environment extended with that frame. LoadInitials defines
 * LoadingTable with closures 3 to 6 and walks the entry list through it; each body handles one
 * entry or key and recurses on what remains. When the caller passes CallXOperatorSymbol, match
 * results are consumed lazily through call, which resumes the matching or body step named by its
 * label.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
namespace PHPTyper.Bootstrap
{
    /// <summary>
    /// One instance per clause: closureid, set by the constructor, selects the argument pattern and
    /// body that apply runs. Continuation labels 0 to 9, carried by GenericInternalFunction, are
    /// resolved in call.
    /// </summary>
    [Serializable]
    public class HashTableStateOperation : ClosureAtom
    {
        /// <summary>
        /// Clause 7 pattern: binds the whole argument list, even an empty one, as the State
        /// segment, so this match never fails.
        /// </summary>
        public Flowable MatchStateArguments(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            return BindState(exp, exp, cframe, env, globals);
        } // end of MatchStateArguments
        public Flowable BindState(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(Symbols.StateSymbol, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        } // end of BindState
        public Flowable ThrowState(Environment env, Globals globals)
        {
            // Calls the Throw function with a two-element argument list, the quoted BooSymbol
            // followed by the State binding, and returns whatever that call yields.
            return env.lookupVariable(Symbols.ThrowSymbol).apply(new QuotedAtom(Symbols.BooSymbol).crossCons(env.lookupVariable(Symbols.StateSymbol).crossCons(Compound.nil)), null, globals);
        } // end of ThrowState
        /// <summary>
        /// Clause 2 pattern: binds the whole argument list as Initials; like the State match it
        /// succeeds on any input.
        /// </summary>
        public Flowable MatchInitialsArguments(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            return BindInitials(exp, exp, cframe, env, globals);
        } // end of MatchInitialsArguments
        public Flowable BindInitials(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(Symbols.InitialsSymbol, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        } // end of BindInitials
        public Flowable LoadInitials(Environment env, Globals globals)
        {
            // Installs the four LoadingTable clauses before walking the entries: 3 for no entries
            // left, 4 for a (key value...) entry, 5 for an entry headed by a list of keys, 6 for
            // an entry headed by an empty key list.
            env.defineVariable(Symbols.LoadingTableSymbol, new HashTableStateOperation(3, env, globals)).forceAllSolutions();
            env.defineVariable(Symbols.LoadingTableSymbol, new HashTableStateOperation(4, env, globals)).forceAllSolutions();
            env.defineVariable(Symbols.LoadingTableSymbol, new HashTableStateOperation(5, env, globals)).forceAllSolutions();
            env.defineVariable(Symbols.LoadingTableSymbol, new HashTableStateOperation(6, env, globals)).forceAllSolutions();
            // Passes the Initials elements as LoadingTable's arguments, one per entry. It forces
            // every solution so all Rehash side effects have happened before Done is returned.
            env.lookupVariable(Symbols.LoadingTableSymbol).apply(env.lookupVariable(Symbols.InitialsSymbol).crossAppend(Compound.nil), null, globals).forceAllSolutions();
            return new QuotedAtom(Symbols.DoneSymbol);
        } // end of LoadInitials
        /// <summary>
        /// Clause 6 pattern: the first argument must be a list entry whose head is an empty list
        /// and which has a value part; the other arguments become Rest. With no arguments the match
        /// fails, which leaves that case to clause 3.
        /// </summary>
        public Flowable MatchEmptyKeyArguments(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (!(exp == Compound.nil))
            {
                // Label 6 resumes in MatchEmptyKeyRest with the arguments after the first entry,
                // extending the frame the entry match produced.
                return MatchEmptyKeyEntry(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 6, new Object[]{exp.cdr, env, globals}));
            }
            return KStream.theEmptyStream; // end if
        } // end of MatchEmptyKeyArguments
        /// <summary>
        /// Binds every argument after the first entry as the Rest segment; this step cannot fail,
        /// so an empty remainder gives an empty Rest.
        /// </summary>
        public Flowable MatchEmptyKeyRest(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindEmptyKeyRest(exp, exp, cframe, env, globals);
        } // end of MatchEmptyKeyRest
        public Flowable BindEmptyKeyRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(Symbols.RestSymbol, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        } // end of BindEmptyKeyRest
        /// <summary>
        /// A non-list first argument fails. For a list entry, its expanded content is matched
        /// element by element.
        /// </summary>
        public Flowable MatchEmptyKeyEntry(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp is ListAtom)
            {
                return MatchEmptyKeyEntryContent(((ListAtom)exp).getExpandedListContent(), cframe, env, globals);
            }
            return KStream.theEmptyStream; // end if
        } // end of MatchEmptyKeyEntry
        public Flowable MatchEmptyKeyEntryContent(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // An entry with no elements fails. Otherwise the head goes to MatchEmptyKey, and label
            // 5 continues with the entry's tail as the value part.
            if (!(exp == Compound.nil))
            {
                return MatchEmptyKey(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 5, new Object[]{exp.cdr, env, globals}));
            }
            return KStream.theEmptyStream; // end if
        } // end of MatchEmptyKeyEntryContent
        public Flowable MatchEmptyKeyValue(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // The value part must be non-empty, so an entry consisting of only () does not match.
            // The tail, after withEndingAtomToKons, becomes Value.
            if (!(exp == Compound.nil))
            {
                return BindEmptyKeyValue(exp.withEndingAtomToKons(), cframe, env, globals);
            }
            return KStream.theEmptyStream; // end if
        } // end of MatchEmptyKeyValue
        public Flowable BindEmptyKeyValue(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(Symbols.ValueSymbol, exp));
            return cframe;
        } // end of BindEmptyKeyValue
        public Flowable MatchEmptyKey(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // Accepts the head either as a proper ListAtom, converted to a cons chain, or as the
            // nil compound. Any other value, including an improper list, fails.
            if (exp is ListAtom && ((ListAtom)exp).isProper())
            {
                return MatchEmptyKeyNil(((ListAtom)exp).toCons(), cframe, env, globals);
            }
            else if (exp == Compound.nil)
            {
                return MatchEmptyKeyNil((Compound)exp, cframe, env, globals);
            }
            return KStream.theEmptyStream; // end if
        } // end of MatchEmptyKey
        public Flowable MatchEmptyKeyNil(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // Succeeds, with the frame unchanged, only for the empty list, so an entry whose key
            // list still holds keys is not skipped by this clause.
            if (exp == Compound.nil)
            {
                return cframe;
            }
            return KStream.theEmptyStream; // end if
        } // end of MatchEmptyKeyNil
        public Flowable SkipEmptyKeyEntry(Environment env, Globals globals)
        {
            // Body of clause 6: the exhausted entry is dropped and LoadingTable is applied to the
            // Rest elements, continuing the walk without a Rehash call.
            return env.lookupVariable(Symbols.LoadingTableSymbol).apply(env.lookupVariable(Symbols.RestSymbol).crossAppend(Compound.nil), null, globals);
        } // end of SkipEmptyKeyEntry
        /// <summary>
        /// Clause 5 pattern: the first argument must be a list entry headed by a non-empty proper
        /// list of keys and followed by a non-empty value part. Label 3 then binds the remaining
        /// arguments as Rest.
        /// </summary>
        public Flowable MatchKeyListArguments(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (!(exp == Compound.nil))
            {
                return MatchKeyListEntry(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 3, new Object[]{exp.cdr, env, globals}));
            }
            return KStream.theEmptyStream; // end if
        } // end of MatchKeyListArguments
        public Flowable MatchKeyListRest(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindKeyListRest(exp, exp, cframe, env, globals);
        } // end of MatchKeyListRest
        public Flowable BindKeyListRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(Symbols.RestSymbol, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        } // end of BindKeyListRest
        public Flowable MatchKeyListEntry(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp is ListAtom)
            {
                return MatchKeyListEntryContent(((ListAtom)exp).getExpandedListContent(), cframe, env, globals);
            }
            return KStream.theEmptyStream; // end if
        } // end of MatchKeyListEntry
        public Flowable MatchKeyListEntryContent(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (!(exp == Compound.nil))
            {
                // Once the key list has matched, label 2 continues with the entry's tail as the
                // value part.
                return MatchKeyList(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 2, new Object[]{exp.cdr, env, globals}));
            }
            return KStream.theEmptyStream; // end if
        } // end of MatchKeyListEntryContent
        public Flowable MatchKeyListValue(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (!(exp == Compound.nil))
            {
                return BindKeyListValue(exp.withEndingAtomToKons(), cframe, env, globals);
            }
            return KStream.theEmptyStream; // end if
        } // end of MatchKeyListValue
        public Flowable BindKeyListValue(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(Symbols.ValueSymbol, exp));
            return cframe;
        } // end of BindKeyListValue
        public Flowable MatchKeyList(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // Same head check as MatchEmptyKey, but a proper list or nil is handed to BindFirstKey
            // so its keys can be split.
            if (exp is ListAtom && ((ListAtom)exp).isProper())
            {
                return BindFirstKey(((ListAtom)exp).toCons(), cframe, env, globals);
            }
            else if (exp == Compound.nil)
            {
                return BindFirstKey((Compound)exp, cframe, env, globals);
            }
            return KStream.theEmptyStream; // end if
        } // end of MatchKeyList
        /// <summary>
        /// Splits the key list: its first element becomes Key and the rest becomes the Keys
        /// segment. For keys (a b c), Key is a and Keys is (b c). An empty key list fails here,
        /// leaving such entries to clause 6.
        /// </summary>
        public Flowable BindFirstKey(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (!(exp == Compound.nil))
            {
                cframe = cframe.addBinding(new Binding(Symbols.KeySymbol, exp.car));
                exp = exp.cdr;
            }
            else
            {
                return KStream.theEmptyStream;
            }
            return BindRemainingKeys(exp, exp, cframe, env, globals);
        } // end of BindFirstKey
        public Flowable BindRemainingKeys(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(Symbols.KeysSymbol, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        } // end of BindRemainingKeys
        public Flowable LoadKeyListEntry(Environment env, Globals globals)
        {
            // Rehashes only the first key with the entry's value, forcing all solutions so the
            // insertion happens before the recursive call.
            env.lookupVariable(Symbols.RehashSymbol).apply(env.lookupVariable(Symbols.KeySymbol).crossCons(env.lookupVariable(Symbols.ValueSymbol).crossCons(Compound.nil)), null, globals).forceAllSolutions();
            // Builds a new first entry from a list of the remaining Keys plus Value via List and
            // ListStar, puts it in front of the Rest elements, and reapplies LoadingTable. Each
            // pass therefore consumes one key; when the key list reaches (), clause 6 drops the
            // entry.
            return env.lookupVariable(Symbols.LoadingTableSymbol).apply(env.lookupVariable(Symbols.ListStarSymbol).apply(env.lookupVariable(Symbols.ListSymbol).apply(env.lookupVariable(Symbols.KeysSymbol).crossAppend(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols.ValueSymbol).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(Symbols.RestSymbol).crossAppend(Compound.nil)), null, globals);
        } // end of LoadKeyListEntry
        /// <summary>
        /// Clause 4 pattern: the first argument must be a list entry with a head and a non-empty
        /// tail. Label 0 then binds the remaining arguments as Rest.
        /// </summary>
        public Flowable MatchPairArguments(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (!(exp == Compound.nil))
            {
                return MatchPairEntry(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 0, new Object[]{exp.cdr, env, globals}));
            }
            return KStream.theEmptyStream; // end if
        } // end of MatchPairArguments
        public Flowable MatchPairRest(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindPairRest(exp, exp, cframe, env, globals);
        } // end of MatchPairRest
        public Flowable BindPairRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(Symbols.RestSymbol, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        } // end of BindPairRest
        public Flowable MatchPairEntry(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp is ListAtom)
            {
                return MatchKeyValuePair(((ListAtom)exp).getExpandedListContent(), cframe, env, globals);
            }
            return KStream.theEmptyStream; // end if
        } // end of MatchPairEntry
        public Flowable MatchKeyValuePair(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // For entry content (k v), Key is k and Value is built from the tail (v). A
            // one-element entry (k) fails because its value part is empty.
            if (!(exp == Compound.nil))
            {
                cframe = cframe.addBinding(new Binding(Symbols.KeySymbol, exp.car));
                exp = exp.cdr;
            }
            else
            {
                return KStream.theEmptyStream;
            }
            if (!(exp == Compound.nil))
            {
                return BindPairValue(exp.withEndingAtomToKons(), cframe, env, globals);
            }
            return KStream.theEmptyStream; // end if
        } // end of MatchKeyValuePair
        public Flowable BindPairValue(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(Symbols.ValueSymbol, exp));
            return cframe;
        } // end of BindPairValue
        public Flowable LoadPairEntry(Environment env, Globals globals)
        {
            // Stores Key with Value via Rehash, forced before the recursive walk over Rest, so
            // each entry's insertion happens before any later entry's.
            env.lookupVariable(Symbols.RehashSymbol).apply(env.lookupVariable(Symbols.KeySymbol).crossCons(env.lookupVariable(Symbols.ValueSymbol).crossCons(Compound.nil)), null, globals).forceAllSolutions();
            return env.lookupVariable(Symbols.LoadingTableSymbol).apply(env.lookupVariable(Symbols.RestSymbol).crossAppend(Compound.nil), null, globals);
        } // end of LoadPairEntry
        /// <summary>
        /// Clause 3 body: returns the Primitives binding itself, which ends the LoadingTable walk
        /// once no entries remain.
        /// </summary>
        public Flowable GetPrimitives(Environment env, Globals globals)
        {
            return env.lookupVariable(Symbols.PrimitivesSymbol);
        } // end of GetPrimitives
        /// <summary>
        /// Clause 1 body: applies ClearHash to the Primitives table and returns that call's result.
        /// </summary>
        public Flowable ClearPrimitives(Environment env, Globals globals)
        {
            return env.lookupVariable(Symbols.ClearHashSymbol).apply(env.lookupVariable(Symbols.PrimitivesSymbol).crossCons(Compound.nil), null, globals);
        } // end of ClearPrimitives
        /// <summary>
        /// Clause 0 body: applies HashTableCount to the Primitives table and returns the count it
        /// yields.
        /// </summary>
        public Flowable CountPrimitives(Environment env, Globals globals)
        {
            return env.lookupVariable(Symbols.HashTableCountSymbol).apply(env.lookupVariable(Symbols.PrimitivesSymbol).crossCons(Compound.nil), null, globals);
        } // end of CountPrimitives
        /// <summary>
        /// Selects which clause apply runs; it is fixed when the instance is created.
        /// </summary>
        private int closureid = 0;
        public HashTableStateOperation(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        } // end of HashTableStateOperation
        /// <summary>
        /// Resumes a suspended step. Labels 0, 2, 3, 5 and 6 continue argument matching, with the
        /// frame in arg and the remaining list, environment and globals in state. Labels 1, 4, 7, 8
        /// and 9 run a clause body in env extended with the frame at the head of arg, with globals
        /// in state[0].
        /// </summary>
        public override Flowable call(int label, Object[] state, Sexp arg)
        {
            Flowable result = null;
            switch ( label )
            {
case 0:
result = MatchPairRest((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
break;
case 1:
// The extended environment passes through the static InternalFunction.addjoinresult, which every
// body label writes in the same way before calling its body.
InternalFunction.addjoinresult = (env.adjoin((Frame)arg.getHead()));
result = LoadPairEntry(InternalFunction.addjoinresult, (Globals)state[0]);
break;
case 2:
result = MatchKeyListValue((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
break;
case 3:
result = MatchKeyListRest((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
break;
case 4:
InternalFunction.addjoinresult = (env.adjoin((Frame)arg.getHead()));
result = LoadKeyListEntry(InternalFunction.addjoinresult, (Globals)state[0]);
break;
case 5:
result = MatchEmptyKeyValue((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
break;
case 6:
result = MatchEmptyKeyRest((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
break;
case 7:
InternalFunction.addjoinresult = (env.adjoin((Frame)arg.getHead()));
result = SkipEmptyKeyEntry(InternalFunction.addjoinresult, (Globals)state[0]);
break;
case 8:
InternalFunction.addjoinresult = (env.adjoin((Frame)arg.getHead()));
result = LoadInitials(InternalFunction.addjoinresult, (Globals)state[0]);
break;
case 9:
InternalFunction.addjoinresult = (env.adjoin((Frame)arg.getHead()));
result = ThrowState(InternalFunction.addjoinresult, (Globals)state[0]);
break;
            }
            return result;
        } // end of call
        /// <summary>
        /// Runs the clause chosen by closureid: match args into frames, then evaluate the body in
        /// env adjoined with a frame.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable ox1 = null;
            Flowable lres = null;
            switch(closureid)
            {
case 6:
lres = MatchEmptyKeyArguments(args, env, globals);
// A failed match leaves lres as the empty stream, and the shared fallback at the end decides the
// result.
if (lres != KStream.theEmptyStream)
{
// Without CallXOperatorSymbol only the head frame is used and the body runs at once. With it,
// every frame is fed through flatmap to the body continuation.
if (exp != Symbols.CallXOperatorSymbol)
{
ox1 = SkipEmptyKeyEntry(env.adjoin((Frame)lres.getHead()), globals);
}
else
{
ox1 = lres.flatmap(new GenericInternalFunction(this, 7, new Object[]{globals}));
}
}
break;
case 5:
lres = MatchKeyListArguments(args, env, globals);
if (lres != KStream.theEmptyStream)
{
if (exp != Symbols.CallXOperatorSymbol)
{
ox1 = LoadKeyListEntry(env.adjoin((Frame)lres.getHead()), globals);
}
else
{
ox1 = lres.flatmap(new GenericInternalFunction(this, 4, new Object[]{globals}));
}
}
break;
case 4:
lres = MatchPairArguments(args, env, globals);
if (lres != KStream.theEmptyStream)
{
if (exp != Symbols.CallXOperatorSymbol)
{
ox1 = LoadPairEntry(env.adjoin((Frame)lres.getHead()), globals);
}
else
{
ox1 = lres.flatmap(new GenericInternalFunction(this, 1, new Object[]{globals}));
}
}
break;
case 3:
// Clauses 3, 1 and 0 take no arguments: they match only an empty list and use the empty PairFrame
// as their frame.
if (args == Compound.nil)
{
lres = PairFrame.nil;
ox1 = GetPrimitives(env.adjoin((Frame)lres.getHead()), globals);
}
else lres = KStream.theEmptyStream;
break;
case 7:
lres = MatchStateArguments(args, env, globals);
if (lres != KStream.theEmptyStream)
{
if (exp != Symbols.CallXOperatorSymbol)
{
ox1 = ThrowState(env.adjoin((Frame)lres.getHead()), globals);
}
else
{
ox1 = lres.flatmap(new GenericInternalFunction(this, 9, new Object[]{globals}));
}
}
break;
case 2:
lres = MatchInitialsArguments(args, env, globals);
if (lres != KStream.theEmptyStream)
{
if (exp != Symbols.CallXOperatorSymbol)
{
ox1 = LoadInitials(env.adjoin((Frame)lres.getHead()), globals);
}
else
{
ox1 = lres.flatmap(new GenericInternalFunction(this, 8, new Object[]{globals}));
}
}
break;
case 1:
if (args == Compound.nil)
{
lres = PairFrame.nil;
ox1 = ClearPrimitives(env.adjoin((Frame)lres.getHead()), globals);
}
else lres = KStream.theEmptyStream;
break;
case 0:
if (args == Compound.nil)
{
lres = PairFrame.nil;
ox1 = CountPrimitives(env.adjoin((Frame)lres.getHead()), globals);
}
else lres = KStream.theEmptyStream;
break;
            }
            // No clause matched. Under CallXOperatorSymbol the empty stream signals failure, a
            // symbol exp is returned unchanged, and any other exp raises
            // OutOfTheLanguageException.
            if (lres == KStream.theEmptyStream)
            {
            if (exp == Symbols.CallXOperatorSymbol)
            {
               ox1 = KStream.theEmptyStream;
            }
            else if (exp is SymbolAtom)
            {
               ox1 = exp;
            }
            else
            {
               throw new OutOfTheLanguageException(exp);
            }
            } // end of if
            return ox1;
        } // end of apply
    } // end of HashTableStateOperation
} // end of PHPTyper.Bootstrap
