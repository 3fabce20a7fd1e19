/*
 * Implements a closure whose result depends on its closure id and its arguments. With id 0 and nil
 * arguments, it adjoins the head of the empty pair frame to the captured environment and returns
 * nil through ReturnNil. With id 0 and any other arguments, it marks an arity mismatch with the
 * empty stream and then inspects exp. The callxoperator symbol gives the empty stream, any other
 * symbol is returned as it is, and anything else throws OutOfTheLanguageException.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.Maps {
    // " Start Generator UsesCode (ProcesPrologues-1005)".
    using Zenletia.Kablok.Runtime;
    using Zenletia.Kablok.Runtime.parser.sexpressions.streams;
    using Zenletia.Kablok.Runtime.parser.sexpressions.strings;
    // " End Generator UsesCode".
    [Serializable]
    public class MainClosure : ClosureAtom {
        // " Start Generator ClosuresMethods (ProcessPrologue)".
        public Flowable ReturnNil(Environment env, Globals globals) => Compound.nil;
        // " End Generator ClosuresMethods".
        private int closureid = 0;
        /// <summary>
        /// closureid selects the branch taken in apply; mainclass builds this closure with id 0,
        /// the id that apply's branches test for.
        /// </summary>
        public MainClosure(int cid, Environment env,Globals globals) : base(env) {
            closureid = cid;
            // " Start Generator ProcessLambdaPrologue (ProcessPrologue)".
            // " End Generator ProcessLambdaPrologue".
        }
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            // " Start Generator Variables (ProcessPrologue)".
            Flowable res = null;
            Flowable cframe = null;
            int cid = closureid;
            // " End Generator Variables".
            if (cid != 0) ;
            else if (args == Compound.nil) {
                cframe = PairFrame.nil;
                res = ReturnNil( env.adjoin((Frame)cframe.getHead()), globals);
            }
            else cframe = KStream.theEmptyStream; //( arity error (ignore empty args?) )
            // The empty stream in cframe marks an arity mismatch; nil arguments leave cframe at
            // PairFrame.nil, so they never reach this check.
            if ( cframe == KStream.theEmptyStream) {
                if (exp == EntrySymbols.CallXOperatorSymbol) res = KStream.theEmptyStream;
                else
                    if (exp is SymbolAtom) res = exp;
		            else throw new OutOfTheLanguageException(exp);
            }
            return res;
        }
    }
}
