/*
 * Builds a statement type object for the Kablok runtime: the constructor registers the instance
 * under VjStatement, and execbody then fills an environment with embedded comments, type
 * procedures and builtin procedures. The embedded comments come from BuildStatementSegments, which
 * tests the head of WhileToken against a chain of keyword matchers and turns the first hit into a
 * count of empty segments. Each matcher returns the frame it was given on success and the empty
 * stream on failure. The match method follows the same convention, accepting only two-element
 * expressions and binding their parts to Expression and Statement.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq
{
    //- Auxiliary Classes ------------------------------------------
	[System.Serializable]
	public class StatementTypeConstructor:TypeConstructor
	{

		/// <summary>
		/// The base receives WhileToken, and BuildStatementSegments reads the head of that same
		/// token to choose its segment count.
		/// </summary>
		public StatementTypeConstructor(Environment e, Globals g):base(TranslatorSymbols.WhileToken)
        {
            this.env = e;
            this.globals = g;
            this.type = TranslatorSymbols.VjStatement;
            // Because the constructor registers itself, every instance, including one made by
            // Create, is also bound under VjStatement in the environment passed in, besides any
            // name Create gives it.
            e.defineVariable(TranslatorSymbols.VjStatement, this);
        }

        public static Flowable Create(SymbolAtom functor, Environment env, Globals globals)
          {
              // Returns whatever defineVariable yields for the new binding rather than the
              // constructed object itself.
              return env.defineVariable(functor, new StatementTypeConstructor(env, globals));
          }
       
		///<summary>Object initialization</summary>
        public override void execbody(Environment env, Globals globals)
		{
                //
                // initialize the embedded comments and the type procedures
                //
                DefineEmbeddedComments(env, globals).forceAllSolutions();
                // The next line looks up Myself, which DefineTypeProcedures binds, so this call
                // has to come before that lookup.
                DefineTypeProcedures(env, globals).forceAllSolutions();
                // Applies Myself (rule procedure 2) to a one-element list holding the current
                // value of Self, and forces every solution so its effects happen now.
                env.lookupVariable(TranslatorSymbols.Myself).apply(env.lookupVariable(TranslatorSymbols.Self).crossCons((Flowable)Compound.nil), null, globals).forceAllSolutions();
                //
                // initialize the builtin procedures
                //
                env.defineVariable(TranslatorSymbols.ToStringSymbol, new IndexedBuiltinProcedure(0, env, globals));
                // The three builtins share env and globals, so the index (0 for ToString, 1 for
                // ToType, 2 for Trans) is the only argument that tells them apart.
                env.defineVariable(TranslatorSymbols.ToType, new IndexedBuiltinProcedure(1, env, globals));
                env.defineVariable(TranslatorSymbols.Trans, new IndexedBuiltinProcedure(2, env, globals));
		}

        //------------------------------------------------

        public Flowable DefineTypeProcedures(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(TranslatorSymbols.TSelf, (Flowable)Compound.nil)).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.Myself, new IndexedRuleProcedure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.MyType, (Flowable)Compound.nil)).forceAllSolutions();
            // TSelf and MyType start as the empty list, and rule indices 2 and 3 go to Myself and
            // Clone, while 0 and 1 belong to the embedded-comment accessors. Only the Clone
            // definition is returned, so the caller forces that result while the others are forced
            // here.
            return env.defineVariable(TranslatorSymbols.Clone, new IndexedRuleProcedure(3, env, globals));
        }

        /// <summary>
        /// Binds EmbeddedComments to the result of applying the procedure stored under
        /// EmbeddedCommentsToken to the segment list with the empty list appended, then binds the
        /// setter and getter as rule procedures 0 and 1.
        /// </summary>
        public Flowable DefineEmbeddedComments(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(TranslatorSymbols.EmbeddedComments, env.lookupVariable(TranslatorSymbols.EmbeddedCommentsToken).apply(
                BuildStatementSegments(env, globals).crossAppend((Flowable)Compound.nil), null, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.SetEmbeddedComments, new IndexedRuleProcedure(0, env, globals))).forceAllSolutions();
            return env.defineVariable(TranslatorSymbols.GetEmbeddedComments, new IndexedRuleProcedure(1, env, globals));
        }

        ///<summary>Builds the segment list for the statement kind.</summary>
        public Flowable BuildStatementSegments(Environment env, Globals globals)
        {
            // The statement kind is read from the head of WhileToken, so changing that token
            // changes which branch below is taken.
            Sexp nameExp = ((Sexp)TranslatorSymbols.WhileToken).getHead();
            Flowable typeName = null;
            int segmentCount;
            // Matchers are tried in a fixed order and the first non-empty result wins. For
            // example, if the head is the while keyword, MatchWhile returns the empty frame,
            // segmentCount becomes 2, and no later matcher runs.
            if ((typeName = MatchWhile(nameExp, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
                segmentCount = 2;
            else if ((typeName = MatchTry(nameExp, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
                segmentCount = 1;
            else if ((typeName = MatchCatch(nameExp, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
                segmentCount = 3;
            else if ((typeName = MatchFinally(nameExp, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
                segmentCount = 2;
            else if ((typeName = MatchIf(nameExp, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
                segmentCount = 3;
            else if ((typeName = MatchDo(nameExp, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
                segmentCount = 3;
            else if ((typeName = MatchFor(nameExp, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
                segmentCount = 2;
            else if ((typeName = MatchSwitch(nameExp, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
                segmentCount = 2;
            else if ((typeName = MatchCase(nameExp, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
                segmentCount = 0;
            else if ((typeName = MatchClassDecl(nameExp, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
                segmentCount = 1;
            else if ((typeName = MatchMethodDecl(nameExp, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
                segmentCount = 1;
            else
            {
                // No keyword matched, so the code falls back to the empty frame and zero segments,
                // and the Segment procedure then receives an empty list.
                typeName = PairFrame.nil;
                segmentCount = 0;
            }
            // The frame taken from the head of the match result is adjoined, so the Segment lookup
            // and the segment list are built in this extended environment.
            env = env.adjoin((Frame)typeName.getHead());
            return env.lookupVariable(TranslatorSymbols.Segment).apply(SegmentList(segmentCount, env, globals), null, globals);
        }

        ///<summary>A list holding the given number of empty segments.</summary>
        private Compound SegmentList(int count, Environment env, Globals globals)
        {
            // Zero or negative counts end the recursion with the empty list.
            if (count <= 0)
                return (Compound)Compound.nil;
            // Each level applies Segment to the empty list and conses that value onto the list
            // built for count minus one. For count 3 this yields three such segment values
            // followed by nil.
            return env.lookupVariable(TranslatorSymbols.Segment).apply((Compound)Compound.nil, null, globals).crossCons(SegmentList(count - 1, env, globals));
        }

        public Flowable MatchMethodDecl(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            // Succeeds when the expression is MethodDeclToken itself or a typed expression
            // wrapping it. On success the incoming frame comes back unchanged, since nothing is
            // bound, and on failure the empty stream signals no match.
            if (!expr.equalp(TranslatorSymbols.MethodDeclToken)) if (!expr.typedExpressionp() || !expr.getExpression().equalp(TranslatorSymbols.MethodDeclToken)) return KStream.theEmptyStream;
            return cframe;
        }

        public Flowable MatchClassDecl(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            // Same two-way test as MatchMethodDecl, here against ClassDeclToken.
            if (!expr.equalp(TranslatorSymbols.ClassDeclToken)) if (!expr.typedExpressionp() || !expr.getExpression().equalp(TranslatorSymbols.ClassDeclToken)) return KStream.theEmptyStream;
            return cframe;
        }

        public Flowable MatchCase(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            // Same test against CaseToken, the only keyword that yields zero segments.
            if (!expr.equalp(TranslatorSymbols.CaseToken)) if (!expr.typedExpressionp() || !expr.getExpression().equalp(TranslatorSymbols.CaseToken)) return KStream.theEmptyStream;
            return cframe;
        }

        public Flowable MatchSwitch(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.SwitchToken)) if (!expr.typedExpressionp() || !expr.getExpression().equalp(TranslatorSymbols.SwitchToken)) return KStream.theEmptyStream;
            return cframe;
        }

        public Flowable MatchFor(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.ForToken)) if (!expr.typedExpressionp() || !expr.getExpression().equalp(TranslatorSymbols.ForToken)) return KStream.theEmptyStream;
            return cframe;
        }

        public Flowable MatchDo(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.DoToken)) if (!expr.typedExpressionp() || !expr.getExpression().equalp(TranslatorSymbols.DoToken)) return KStream.theEmptyStream;
            return cframe;
        }

        public Flowable MatchIf(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            // Same test against IfToken, which yields three segments.
            if (!expr.equalp(TranslatorSymbols.IfToken)) if (!expr.typedExpressionp() || !expr.getExpression().equalp(TranslatorSymbols.IfToken)) return KStream.theEmptyStream;
            return cframe;
        }

        public Flowable MatchFinally(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.FinallyToken)) if (!expr.typedExpressionp() || !expr.getExpression().equalp(TranslatorSymbols.FinallyToken)) return KStream.theEmptyStream;
            return cframe;
        }

        public Flowable MatchCatch(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.CatchToken)) if (!expr.typedExpressionp() || !expr.getExpression().equalp(TranslatorSymbols.CatchToken)) return KStream.theEmptyStream;
            return cframe;
        }

        public Flowable MatchTry(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.TryToken)) if (!expr.typedExpressionp() || !expr.getExpression().equalp(TranslatorSymbols.TryToken)) return KStream.theEmptyStream;
            return cframe;
        }

        public Flowable MatchWhile(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            // Same test against WhileToken, the first matcher tried in BuildStatementSegments.
            if (!expr.equalp(TranslatorSymbols.WhileToken)) if (!expr.typedExpressionp() || !expr.getExpression().equalp(TranslatorSymbols.WhileToken)) return KStream.theEmptyStream;
            return cframe;
        }

        ///<summary>It is a potential match if all sub-conditions hold.</summary>
        public override Flowable match(Compound exp, Environment env, Globals globals)
        {
            // Starts from the empty frame and reassigns it after each addBinding, so the returned
            // frame holds both bindings. Any length other than two, including the empty list,
            // returns the empty stream, which means no match.
            Frame aframe = PairFrame.nil;
            // test for proper length of expression
            // bind the first pieces
            if (exp.Length() == 2)
            {

                aframe = aframe.addBinding(new Binding(TranslatorSymbols.Expression, (Flowable)exp.car));
                // Moving to the cdr brings the second element into car position for the Statement
                // binding.
                exp = (Compound)exp.cdr;
                aframe = aframe.addBinding(new Binding(TranslatorSymbols.Statement, (Flowable)exp.car));
                exp = (Compound)exp.cdr;
                return aframe;
            }
            else
                return KStream.theEmptyStream;
        }
    }
}
