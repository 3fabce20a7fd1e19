/*
 * Implements four built-in procedures as one closure type, chosen in apply by closureid: splicing
 * the arguments of an embedded SeqTransitionForm form into the surrounding list, returning a sole
 * argument, evaluating code after a rename step, and rewriting a CastForm form plus one value when
 * TargetLanguage equals CSharp. Each matcher builds a Frame by adding Bindings to PairFrame.nil
 * and returns KStream.theEmptyStream on failure. Later steps are chained through
 * GenericInternalFunction or GenericPromise objects that call back into call with an integer label
 * and a state array. apply then adjoins a matched frame to the closure's env and runs a builder
 * that reads the bindings back by symbol.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.preprocesser;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq
{
	[Serializable]
	public class FormClosure : ClosureAtom
	{
		/// <summary>
		/// Chooses the procedure apply runs; cases 0 through 3 are handled.
		/// </summary>
		private int closureid = 0;

		/// <summary>
		/// globals is not used; env goes to the base class and is the env that apply and call
		/// labels 3 and 6 adjoin frames to.
		/// </summary>
		public FormClosure(int cid, Environment env, Globals globals)
			:base(env)
		{
			closureid = cid;
		}

        /// <summary>
        /// Passes exp twice so the prefix segment starts at the head of the argument list and is
        /// initially empty.
        /// </summary>
        public Flowable StartSequence(Compound exp, Environment env, Globals globals) 
        {
              Frame cframe = PairFrame.nil;
              return InterleaveSequence(exp,exp,cframe,env,globals);
        }

        /// <summary>
        /// Tries each position of the list as the place of a SeqTransitionForm form. Example: for
        /// (a (F b c) d) with F that form's functor, the scan fails at a, then matches at (F b c),
        /// giving Section2 = (a), Section3 = (b c), Section4 = (d).
        /// </summary>
        public Flowable InterleaveSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) 
        {
              Frame nframe = cframe;
              Flowable match_result_cframe = null;
              // The same SegmentAtom object is bound, so setEnd below also lengthens the Section2
              // value seen through cframe.
              SegmentAtom remainderseg = new SegmentAtom(iseg,exp);
              cframe = cframe.addBinding(new Binding(CommonSymbols.Section2, remainderseg));
              while(exp != Compound.nil)
              { 
                match_result_cframe = FlatMapSequence(exp, cframe, env, globals);
                if(match_result_cframe != KStream.theEmptyStream) { 
                  // The first match is returned at once; the promise (label 5) later resumes at
                  // exp.cdr with nframe, the frame without this call's Section2, so matches at
                  // later positions are produced lazily and interleaved.
                  return match_result_cframe.interleave(new GenericPromise(this,5,new object[] {exp, iseg, nframe, env, globals}));
                }
                exp = exp.cdr;
                remainderseg.setEnd(exp);
              }
              // The loop only ends when exp is nil, so this returns the empty stream.
              return FlatMapSequence(exp, cframe, env, globals);
        }

        /// <summary>
        /// Matches the current element as a SeqTransitionForm form, then label 4 binds everything
        /// after it as Section4.
        /// </summary>
        public Flowable FlatMapSequence(Compound exp, Frame cframe, Environment env, Globals globals) 
        {
              if (exp != Compound.nil) { 
                return ProcessFunctorArguments(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this,4, new Object[] {exp.cdr, env, globals}));
              }
              return KStream.theEmptyStream;
        }

        public Flowable AddSegmentFrame(Compound exp, Frame cframe, Environment env, Globals globals) 
        {
              return AddSegmentBinding(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// iseg is unused; the segment runs from exp to the end of the list.
        /// </summary>
        public Flowable AddSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) 
        {
              return (cframe) = cframe.addBinding(new Binding(CommonSymbols.Section4, new SegmentAtom(exp, Compound.nil)));
        }

        /// <summary>
        /// When WfeHelper.wfeFunctorCheckExpression accepts exp as a SeqTransitionForm form it
        /// returns non-null, and its cdr is taken as the argument list.
        /// </summary>
        public Flowable ProcessFunctorArguments(Sexp exp, Frame cframe, Environment env, Globals globals) 
        {
              if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.SeqTransitionForm)) != null) { 
                return ProcessArguments(((Compound)exp).cdr,cframe,env,globals);
              }
              return KStream.theEmptyStream;
        }

        public Flowable ProcessArguments(Compound exp, Frame cframe, Environment env, Globals globals) 
        {
              return BindArgumentSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindArgumentSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) 
        {
              // The whole argument list of the form becomes Section3.
              return (cframe) = cframe.addBinding(new Binding(CommonSymbols.Section3, new SegmentAtom(exp, Compound.nil)));
        }

        /// <summary>
        /// Joins Section2, Section3 and Section4 with crossAppend and applies the value bound to
        /// SeqTransitionForm to the result, so the example above yields the application to (a b c
        /// d).
        /// </summary>
        public Flowable AppendAndApply(Environment env, Globals globals) 
        {
              return env.lookupVariable(CommonSymbols.SeqTransitionForm).apply(env.lookupVariable(CommonSymbols.Section2).crossAppend(env.lookupVariable(CommonSymbols.Section3).crossAppend(env.lookupVariable(CommonSymbols.Section4).crossAppend(Compound.nil))), null, globals);
        }

        /// <summary>
        /// Succeeds only for exactly one argument; together with LookupArgument this returns that
        /// argument unchanged.
        /// </summary>
        public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) 
        {
              Frame frame = PairFrame.nil;
              if (exp != Compound.nil && exp.cdr == Compound.nil)
              {frame = frame.addBinding(new Binding(CommonSymbols.XSymbol, exp.car));
                return frame;
              }
              return KStream.theEmptyStream;
        }

        public Flowable LookupArgument(Environment env, Globals globals) 
        {
              return env.lookupVariable(CommonSymbols.XSymbol);
        }

        /// <summary>
        /// Requires exactly three arguments, bound in order as OldName, NewName and Code.
        /// </summary>
        public Flowable BindThreeArguments(Compound exp, Environment env, Globals globals) 
        {
              Frame frame = PairFrame.nil;
              if (exp.Length() == 3)
              {frame = frame.addBinding(new Binding(CommonSymbols.OldName, exp.car));
                exp = exp.cdr;
                frame = frame.addBinding(new Binding(CommonSymbols.NewName, exp.car));
                exp = exp.cdr;
                frame = frame.addBinding(new Binding(CommonSymbols.Code, exp.car));
                exp = exp.cdr;
                return frame;
              }
              return KStream.theEmptyStream;
        }

        /// <summary>
        /// First evaluates the SetInfo application on (OldName NewName) in RenameVarEnv and forces
        /// all its solutions, so that step completes before Code is evaluated in the same
        /// RenameVarEnv; the forced result is stored as Result and returned.
        /// </summary>
        public Flowable DefineAndSolve(Environment env, Globals globals) 
        {
              env.lookupVariable(CommonSymbols.Eval).apply(env.lookupVariable(CommonSymbols.SetInfo).apply(env.lookupVariable(CommonSymbols.OldName).crossCons(env.lookupVariable(CommonSymbols.NewName).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(CommonSymbols.RenameVarEnv).crossCons(Compound.nil)), null, globals).forceAllSolutions();
                ((Sexp)env.defineVariable(CommonSymbols.Result, env.lookupVariable(CommonSymbols.Eval).apply(env.lookupVariable(CommonSymbols.Code).crossCons(env.lookupVariable(CommonSymbols.RenameVarEnv).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
              return env.lookupVariable(CommonSymbols.Result);
        }

        /// <summary>
        /// Expects a CastForm form first; label 2 then requires exactly one further argument, so a
        /// match needs two arguments in total.
        /// </summary>
        public Flowable MatchArguments(Compound exp, Environment env, Globals globals) 
        {
              Frame cframe = PairFrame.nil;
              if (exp != Compound.nil) { 
                return MatchExpression(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this,2, new Object[] {exp.cdr, env, globals}));
              }
              return KStream.theEmptyStream;
        }

        /// <summary>
        /// Binds the single remaining argument as YSymbol, then keeps the frame only if the
        /// TargetLanguage test passes.
        /// </summary>
        public Flowable MatchSingleArgument(Compound exp, Frame cframe, Environment env, Globals globals) 
        {
              if (exp != Compound.nil && exp.cdr == Compound.nil)
              {return FilterMatches(BindMatchResult(exp.car, cframe, env, globals), env, globals);
              }
              return KStream.theEmptyStream;
        }

        /// <summary>
        /// matchresult is the frame itself. The test result is handled three ways: empty drops the
        /// frame; a single value keeps it unless it is Globals.FALSE; several values are each
        /// checked by label 1, which keeps the frame once per non-FALSE value.
        /// </summary>
        public Flowable FilterMatches(Flowable matchresult, Environment env, Globals globals) 
        {
              if (matchresult == KStream.theEmptyStream)
              {return KStream.theEmptyStream;
              }
              Flowable result = null;
                result = ApplyFilter(env.adjoin((Frame)matchresult), globals);
                if (result == KStream.theEmptyStream)
                {result = KStream.theEmptyStream;
                }
                else if (result.isSingletonStream())
                {if (result != Globals.FALSE)
                  {result = matchresult;
                  }
                  else
                  {result = KStream.theEmptyStream;
                  }
                }
                else
                {result = result.flatmap(new GenericInternalFunction(this,1, new Object[] {matchresult}));
                }
              return result;
        }

        /// <summary>
        /// Applies the value bound to IsEqual to the values of TargetLanguage and CSharp.
        /// </summary>
        public Flowable ApplyFilter(Environment env, Globals globals) 
        {
              return env.lookupVariable(CommonSymbols.IsEqual).apply(env.lookupVariable(CommonSymbols.TargetLanguage).crossCons(env.lookupVariable(CommonSymbols.CSharp).crossCons(Compound.nil)), null, globals);
        }

        public Flowable BindMatchResult(Sexp exp, Frame cframe, Environment env, Globals globals) 
        {(cframe) = cframe.addBinding(new Binding(CommonSymbols.YSymbol, exp));
              return cframe;
        }

        /// <summary>
        /// CheckExpression binds S to the cast form's arguments; label 0 then adds XSymbol bound to
        /// the whole form.
        /// </summary>
        public Flowable MatchExpression(Sexp exp, Frame cframe, Environment env, Globals globals) 
        {
              Flowable temp = null;
              temp = CheckExpression(exp, cframe, env, globals);
              return temp.flatmap(new GenericInternalFunction(this,0, new Object[] {exp, env, globals}));
        }

        public Flowable BindExpression(Sexp exp, Frame cframe, Environment env, Globals globals) 
        {(cframe) = cframe.addBinding(new Binding(CommonSymbols.XSymbol, exp));
              return cframe;
        }

        /// <summary>
        /// Same functor test as ProcessFunctorArguments, here for CastForm.
        /// </summary>
        public Flowable CheckExpression(Sexp exp, Frame cframe, Environment env, Globals globals) 
        {
              if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.CastForm)) != null) { 
                return ProcessSegmentBody(((Compound)exp).cdr,cframe,env,globals);
              }
              return KStream.theEmptyStream;
        }

        public Flowable ProcessSegmentBody(Compound exp, Frame cframe, Environment env, Globals globals) 
        {
              return BindSegmentBody(exp, exp, cframe, env, globals);
        }

        public Flowable BindSegmentBody(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) 
        {
              return (cframe) = cframe.addBinding(new Binding(CommonSymbols.S, new SegmentAtom(exp, Compound.nil)));
        }

        /// <summary>
        /// Applies ParenForm to X, then DotForm to that result and Y; e.g. for a cast form c and
        /// value v, DotForm is applied to (ParenForm(c) v).
        /// </summary>
        public Flowable ApplyProjection(Environment env, Globals globals) 
        {
              return env.lookupVariable(CommonSymbols.DotForm).apply(env.lookupVariable(CommonSymbols.ParenForm).apply(env.lookupVariable(CommonSymbols.XSymbol).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(CommonSymbols.YSymbol).crossCons(Compound.nil)), null, globals);
        }

        /// <summary>
        /// Continuation dispatcher for the GenericInternalFunction and GenericPromise objects
        /// created above; label numbers must stay in step with those constructor calls and their
        /// state array layouts.
        /// </summary>
        public override Flowable call(int label, Object[] state, Sexp arg)
        {
            Flowable result = null;
            switch (label)
            {
                case 0:
                    result = BindExpression((Sexp)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
                    break;
                case 1:
                    if (arg != Globals.FALSE)
                    {result = (Flowable)state[0];
                    }
                    else
                    {return KStream.theEmptyStream;
                    }
                    break;
                case 2:
                    result = MatchSingleArgument((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
                    break;
                case 3:
                    // Uses this closure's env field rather than state, and stores the adjoined
                    // environment in InternalFunction.addjoinresult before passing it on.
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    result = ApplyProjection(InternalFunction.addjoinresult,(Globals)state[0]);
                    break;
                case 4:
                    result = AddSegmentFrame((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case 5:
                    // state[0] is the position just matched, so scanning resumes at its cdr.
                    result = InterleaveSequence(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                    break;
                case 6:
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    result = AppendAndApply(InternalFunction.addjoinresult,(Globals)state[0]);
                    break;
            }
            return result;
        }

        /// <summary>
        /// exp is the calling context: when it is CommonSymbols.CallXOperator every matching frame
        /// is used via flatmap, otherwise only the head frame.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable apng__func_tmp = null;
            switch (closureid)
            {
                case 3:
                    apng__func_tmp = StartSequence(args,env,globals);
                    if (apng__func_tmp != KStream.theEmptyStream)
                    {if (exp != CommonSymbols.CallXOperator)
                      {result = AppendAndApply(env.adjoin((Frame)apng__func_tmp.getHead()),globals);
                      }
                      else
                      {result = apng__func_tmp.flatmap(new GenericInternalFunction(this,6, new Object[] {globals}));
                      }
                    }
                    break;
                case 2:
                    apng__func_tmp = BindSingleArgument(args,env,globals);
                    if (apng__func_tmp != KStream.theEmptyStream)
                    {result = LookupArgument(env.adjoin((Frame)apng__func_tmp.getHead()),globals);
                    }
                    break;
                case 1:
                    apng__func_tmp = BindThreeArguments(args,env,globals);
                    if (apng__func_tmp != KStream.theEmptyStream)
                    {result = DefineAndSolve(env.adjoin((Frame)apng__func_tmp.getHead()),globals);
                    }
                    break;
                case 0:
                    apng__func_tmp = MatchArguments(args,env,globals);
                    if (apng__func_tmp != KStream.theEmptyStream)
                    {if (exp != CommonSymbols.CallXOperator)
                      {result = ApplyProjection(env.adjoin((Frame)apng__func_tmp.getHead()),globals);
                      }
                      else
                      {result = apng__func_tmp.flatmap(new GenericInternalFunction(this,3, new Object[] {globals}));
                      }
                    }
                    break;
            }
            // On no match, a CallXOperator call yields the empty stream, a symbol is returned as
            // is, and anything else raises OutOfTheLanguageException.
            if (apng__func_tmp == KStream.theEmptyStream)
            {if (exp == CommonSymbols.CallXOperator)
              {result = KStream.theEmptyStream;
              }
              else if (exp is SymbolAtom)
              {result = exp;
              }
              else
              {throw new OutOfTheLanguageException(exp);
              }
            }

            return result;
        }
	}
}
