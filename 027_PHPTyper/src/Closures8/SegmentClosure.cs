/*
 * A closure atom whose behaviour is chosen by the id given to its constructor: apply switches on
 * closureid, and call resumes continuations queued through GenericInternalFunction under labels 0
 * to 2. Ids 1 and 3 accept only an empty argument list, id 0 accepts any list and binds it as a
 * segment, and id 2 needs a first argument that is a list atom. When exp is
 * SymbolTable2.AllSolutionsMarker, each frame is flat-mapped through call. Otherwise only the head
 * frame is used, joined into the captured env. Argument lists that are rejected end in the shared
 * fallback at the bottom of apply.
 */
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using PHPTyper.Closures8;
using parser = Zenletia.Kablok.Runtime.parser;
using sexpressions = Zenletia.Kablok.Runtime.parser.sexpressions;
using atoms = Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using compounds = Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using evaluator = Zenletia.Kablok.Runtime.evaluator;
using environments = Zenletia.Kablok.Runtime.evaluator.environments;
using streams = Zenletia.Kablok.Runtime.evaluator.streams;
using utils = Zenletia.Kablok.Runtime.utils;
using exceptions = Zenletia.Kablok.Runtime.exceptions;

namespace PHPTyper.Closures8
{
    [System.Serializable]
    public class SegmentClosure : atoms.ClosureAtom
    {
        /// <summary>
        /// Applies the ExecutingSource value to no arguments and passes that result, with
        /// ExecutingPattern, to MUtils.the_sexecuting. It then applies the outcome to no arguments
        /// and binds it as ExecutingResult. The definition is forced before the value is read back,
        /// so the method returns the value it has just defined.
        /// </summary>
        public evaluator.streams.Flowable DefineExecutingResult(evaluator.environments.Environment env, Globals globals)
        {
            ((sexpressions.Sexp)env.defineVariable(SymbolTable2.ExecutingResult, MUtils.the_sexecuting(SymbolTable2.ExecutingPattern, env.lookupVariable(SymbolTable2.ExecutingSource).apply(compounds.Compound.nil, null, globals)).apply(compounds.Compound.nil, null, globals))).forceAllSolutions();
            return env.lookupVariable(SymbolTable2.ExecutingResult);
        }
        /// <summary>
        /// Succeeds only when exp is non-empty and its first element passes EvaluateListAtom. The
        /// resulting frame then goes through call label 1, which binds the remaining arguments, not
        /// the first one, as the segment. Example: args (L a b), with L a list atom of at least two
        /// elements, binds SegmentVariable to a segment over (a b).
        /// </summary>
        public evaluator.streams.Flowable JoinSegments(compounds.Compound exp, evaluator.environments.Environment env, Globals globals)
        {
            evaluator.environments.Frame acont = environments.PairFrame.nil;
            if (exp != compounds.Compound.nil) return EvaluateListAtom(exp.car, acont, env, globals).flatmap(new utils.GenericInternalFunction(this, 1, new object[] { exp.cdr, env, globals })); else return evaluator.streams.KStream.theEmptyStream;
        }
        public evaluator.streams.Flowable BindSegmentFrame(compounds.Compound exp, evaluator.environments.Frame cframe, evaluator.environments.Environment env, Globals globals)
        {
            return AddSegmentBinding(exp, exp, cframe, env, globals);
        }
        public evaluator.streams.Flowable AddSegmentBinding(compounds.Compound exp, compounds.Compound iseg, evaluator.environments.Frame cframe, evaluator.environments.Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new evaluator.environments.Binding(SymbolTable2.SegmentVariable, new parser.sexpressions.atoms.SegmentAtom(exp, parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        public evaluator.streams.Flowable EvaluateListAtom(sexpressions.Sexp exp, evaluator.environments.Frame cframe, evaluator.environments.Environment env, Globals globals)
        {
            if ((exp is atoms.ListAtom)) return EvaluateListTail(((atoms.ListAtom) exp).getExpandedListContent(), cframe, env, globals); else return evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Drops the first element and requires at least one more, so content of length 0 or 1
        /// gives the empty stream. PassFrame returns cframe unchanged whatever expression it
        /// receives.
        /// </summary>
        public evaluator.streams.Flowable EvaluateListTail(compounds.Compound exp, evaluator.environments.Frame cframe, evaluator.environments.Environment env, Globals globals)
        {
            if (exp != compounds.Compound.nil) exp = (compounds.Compound) exp.cdr; else return evaluator.streams.KStream.theEmptyStream;
            if (exp != compounds.Compound.nil) return PassFrame(exp.withEndingAtomToKons(), cframe, env, globals); else return evaluator.streams.KStream.theEmptyStream;
        }
        public evaluator.streams.Flowable PassFrame(sexpressions.Sexp exp, evaluator.environments.Frame cframe, evaluator.environments.Environment env, Globals globals)
        {
            return cframe;
        }
        /// <summary>
        /// Reads the segment that label 1 or BindSegment bound in the joined frame, cross-appends
        /// the empty list to it, and applies SegmentHandler to the result with a null exp.
        /// </summary>
        public evaluator.streams.Flowable ApplyEnvSegment(evaluator.environments.Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolTable2.SegmentHandler).apply(env.lookupVariable(SymbolTable2.SegmentVariable).crossAppend(compounds.Compound.nil), null, globals);
        }
        public evaluator.streams.Flowable ReturnTrue(evaluator.environments.Environment env, Globals globals)
        {
            return evaluator.Globals.TRUE;
        }
        /// <summary>
        /// Starts from the empty PairFrame, so the resulting frame holds only the SegmentVariable
        /// binding over the whole argument list, and an empty list is bound too.
        /// </summary>
        public evaluator.streams.Flowable BindEmptyFrame(compounds.Compound exp, evaluator.environments.Environment env, Globals globals)
        {
            evaluator.environments.Frame acont = environments.PairFrame.nil;
            return BindSegment(exp, exp, acont, env, globals);
        }
        public evaluator.streams.Flowable BindSegment(compounds.Compound exp, compounds.Compound iseg, evaluator.environments.Frame cframe, evaluator.environments.Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new evaluator.environments.Binding(SymbolTable2.SegmentVariable, new parser.sexpressions.atoms.SegmentAtom(exp, parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        public evaluator.streams.Flowable ReturnFalse(evaluator.environments.Environment env, Globals globals)
        {
            return evaluator.Globals.FALSE;
        }
        /// <summary>
        /// state holds what the continuation captured, and arg is the frame produced upstream.
        /// Labels 0 and 2 join the head of that frame into the closure's env, store the result in
        /// the static InternalFunction.addjoinresult and continue from there. Label 1 passes the
        /// frame straight to BindSegmentFrame.
        /// </summary>
        public override evaluator.streams.Flowable call(int label, object[] state, sexpressions.Sexp arg)
        {
            evaluator.streams.Flowable res = null;
            switch(label)
            {
            case 0:
                streams.InternalFunction.addjoinresult = env.adjoin((evaluator.environments.Frame)arg.getHead());
                res = ReturnFalse(streams.InternalFunction.addjoinresult, ((evaluator.Globals) state[0]));
            break;
            case 1:
                res = BindSegmentFrame(((parser.sexpressions.compounds.Compound)state[0]), ((evaluator.environments.Frame)arg), ((evaluator.environments.Environment)state[1]), ((evaluator.Globals)state[2]));
            break;
            case 2:
                streams.InternalFunction.addjoinresult = env.adjoin((evaluator.environments.Frame)arg.getHead());
                res = ApplyEnvSegment(streams.InternalFunction.addjoinresult, ((evaluator.Globals) state[0]));
            break;
            }
            return res;
        }
        private int closureid = 0;
        public SegmentClosure(int cid, evaluator.environments.Environment env, Globals globals) : base(env)
        {
            this.closureid = cid;
        }
        public override evaluator.streams.Flowable apply(parser.sexpressions.compounds.Compound args, evaluator.streams.Flowable exp, Globals globals)
        {
            evaluator.streams.Flowable res = null;
            evaluator.streams.Flowable arg = null;
            switch(closureid)
            {
            // With no arguments, joins the empty frame into env and returns the ExecutingResult
            // value. Any argument sends control to the fallback.
            case 3:
                if (args == parser.sexpressions.compounds.Compound.nil)
                {
                    arg = environments.PairFrame.nil;
                    res = DefineExecutingResult((evaluator.environments.Environment) env.adjoin((evaluator.environments.Frame)arg.getHead()), ((evaluator.Globals) globals));
                }
                else
                    arg = evaluator.streams.KStream.theEmptyStream;
                break;
            // When JoinSegments gives a non-empty stream, its head frame is used directly, unless
            // all solutions are wanted, in which case each frame goes through call label 2.
            case 2:
                arg = JoinSegments(args, env, globals);
                if (arg != evaluator.streams.KStream.theEmptyStream)
                    if (exp != SymbolTable2.AllSolutionsMarker) res = ApplyEnvSegment((evaluator.environments.Environment) env.adjoin((evaluator.environments.Frame)arg.getHead()), ((evaluator.Globals) globals)); else
                        res = arg.flatmap(new utils.GenericInternalFunction(this, 2, new object[] { globals }));
                break;
            case 1:
                if (args == parser.sexpressions.compounds.Compound.nil)
                {
                    arg = environments.PairFrame.nil;
                    res = ReturnTrue((evaluator.environments.Environment) env.adjoin((evaluator.environments.Frame)arg.getHead()), ((evaluator.Globals) globals));
                }
                else
                    arg = evaluator.streams.KStream.theEmptyStream;
                break;
            // BindEmptyFrame binds a segment for any argument list. The result is FALSE, either
            // once or once per frame through call label 0.
            case 0:
                arg = BindEmptyFrame(args, env, globals);
                if (arg != evaluator.streams.KStream.theEmptyStream)
                    if (exp != SymbolTable2.AllSolutionsMarker) res = ReturnFalse((evaluator.environments.Environment) env.adjoin((evaluator.environments.Frame)arg.getHead()), ((evaluator.Globals) globals)); else
                        res = arg.flatmap(new utils.GenericInternalFunction(this, 0, new object[] { globals }));
                break;
            }
            // Fallback for rejected arguments: an all-solutions request gets the empty stream, and
            // a SymbolAtom exp is returned as the result. Anything else, null included, raises
            // OutOfTheLanguageException.
            if (arg == evaluator.streams.KStream.theEmptyStream)
                if (exp == SymbolTable2.AllSolutionsMarker) res = evaluator.streams.KStream.theEmptyStream; else
                    if((exp is atoms.SymbolAtom)) res = exp; else
                        throw new exceptions.OutOfTheLanguageException(exp);
            return res;
        }
    }
}
