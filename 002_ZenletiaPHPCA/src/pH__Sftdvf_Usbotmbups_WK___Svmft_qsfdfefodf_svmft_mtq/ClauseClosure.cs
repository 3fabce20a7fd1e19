using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.expressions;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.values;


namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
	[Serializable]
	public class ClauseClosure : ClosureAtom{
	  /// <summary>
	  /// Starts a scan with an empty frame, using the whole list as both the scan position and the
	  /// prefix start.
	  /// </summary>
	  public Flowable EvaluateSequence(Compound exp, Environment env, Globals globals){
	      Frame start = PairFrame.nil;
	      return EvaluateSequenceFrom(exp, exp, start, env, globals);
	  }

	  /// <summary>
	  /// Scans the list for the first item that starts with ClauseHead. The segment bound to
	  /// SegmentKey is the prefix from iseg up to the current item. For (a b (K x y) c) with K as
	  /// ClauseHead, the match comes at the third item, with prefix (a b), head K, rest (x y) and
	  /// tail (c).
	  /// </summary>
	  public Flowable EvaluateSequenceFrom(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
	      Frame startFrame = cframe;
	      Flowable found = null;
	      SegmentAtom segment = new SegmentAtom(iseg, exp);
	      cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, (Flowable)segment));
	      // setEnd runs after exp has moved on, so the prefix always ends just before the item
	      // being tested. The segment object is shared by every step of this scan.
	      for(; exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp))
	        if((found = EvaluateTail(exp, cframe, env, globals)) != KStream.theEmptyStream)
	          return found.interleave(new GenericPromise(this, 10, new object[]{exp, iseg, startFrame, env, globals}));
	      // Reached only when exp is nil, so this yields the empty stream.
	      return EvaluateTail(exp, cframe, env, globals);
	  }

	  /// <summary>
	  /// For each frame in which the current item matched, flatmap binds the items after it as the
	  /// tail segment, using label 9.
	  /// </summary>
	  public Flowable EvaluateTail(Compound exp, Frame cframe, Environment env, Globals globals){
	      if(exp == Compound.nil)
	        return KStream.theEmptyStream;
	      // Nil lists give an empty stream, which ends the scan in EvaluateSequenceFrom.
	      Flowable matched = EvaluateExpression(exp.car, cframe, env, globals);
	      return matched.flatmap(new GenericInternalFunction(this, 9, new object[]{exp.cdr, env, globals}));
	  }

	  public Flowable EvaluateSequenceInFrame(Compound exp, Frame cframe, Environment env, Globals globals){
	      return BindSegment(exp, exp, cframe, env, globals);
	  }

	  public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
	      return cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
	  }

	  /// <summary>
	  /// Items that fail the check give no frames, so the scan simply moves on.
	  /// </summary>
	  public Flowable EvaluateExpression(Sexp exp, Frame cframe, Environment env, Globals globals){
	      if((exp = WfeHelper.wfeCheckExpression(exp)) != null)
	        return EvaluateClause((Compound)exp, cframe, env, globals);
	      return KStream.theEmptyStream;
	  }

	  /// <summary>
	  /// The head matches either as ClauseHead itself or as a typed expression whose inner
	  /// expression is ClauseHead. The original head, with any type kept, is what gets bound.
	  /// </summary>
	  public Flowable EvaluateClause(Compound exp, Frame cframe, Environment env, Globals globals){
	      if(exp == Compound.nil)
	        return KStream.theEmptyStream;
	      if(!exp.car.equalp((Sexp)PatternSymbols.ClauseHead)
	         && (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp((Sexp)PatternSymbols.ClauseHead)))
	        return KStream.theEmptyStream;
	      cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, (Flowable)exp.car));
	      exp = exp.cdr;
	      return BindRemainder(exp, exp, cframe, env, globals);
	  }

	  /// <summary>
	  /// The rest segment holds the clause's items after its head, up to the end of the clause.
	  /// </summary>
	  public Flowable BindRemainder(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
	      return cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
	  }

	  /// <summary>
	  /// Rebuilds the list as prefix ++ (Concat (Head rest...)) ++ tail. With the example above,
	  /// Head is applied to (x y), wrapped as a one-item list, passed to ConcatFunction, consed
	  /// onto (c), and (a b) is appended in front before SequenceBuilder is applied.
	  /// </summary>
	  public Flowable ApplyEnvironmentPlan(Environment env, Globals globals){
	      var rest = env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend((Flowable)Compound.nil);
	      var clause = env.lookupVariable(PatternSymbols.HeadKey).apply(rest, (Flowable)null, globals).crossCons((Flowable)Compound.nil);
	      var rebuilt = env.lookupVariable(PatternSymbols.ConcatFunction).apply(clause, (Flowable)null, globals)
	                      .crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend((Flowable)Compound.nil));
	      var whole = env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(rebuilt);
	      return env.lookupVariable(PatternSymbols.SequenceBuilder).apply(whole, (Flowable)null, globals);
	  }

	  /// <summary>
	  /// Same scan as EvaluateSequence; its matches are rebuilt by SeriesBuilder.
	  /// </summary>
	  public Flowable EvaluateSeries(Compound exp, Environment env, Globals globals){
	      Frame start = PairFrame.nil;
	      return EvaluateSeriesFrom(exp, exp, start, env, globals);
	  }

	  public Flowable EvaluateSeriesFrom(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
	      Frame startFrame = cframe;
	      Flowable found = null;
	      SegmentAtom segment = new SegmentAtom(iseg, exp);
	      cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, (Flowable)segment));
	      // The prefix ends just before the tested item, as in the Sequence scan.
	      for(; exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp))
	        if((found = EvaluateSeriesTail(exp, cframe, env, globals)) != KStream.theEmptyStream)
	          return found.interleave(new GenericPromise(this, 7, new object[]{exp, iseg, startFrame, env, globals}));
	      return EvaluateSeriesTail(exp, cframe, env, globals);
	  }

	  public Flowable EvaluateSeriesTail(Compound exp, Frame cframe, Environment env, Globals globals){
	      if(exp == Compound.nil)
	        return KStream.theEmptyStream;
	      Flowable matched = EvaluateSeriesItem(exp.car, cframe, env, globals);
	      return matched.flatmap(new GenericInternalFunction(this, 6, new object[]{exp.cdr, env, globals}));
	  }

	  public Flowable EvaluateSeriesInFrame(Compound exp, Frame cframe, Environment env, Globals globals){
	      return BindSeriesSegment(exp, exp, cframe, env, globals);
	  }

	  public Flowable BindSeriesSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
	      return cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
	  }

	  public Flowable EvaluateSeriesItem(Sexp exp, Frame cframe, Environment env, Globals globals){
	      if((exp = WfeHelper.wfeCheckExpression(exp)) != null)
	        return EvaluateSeriesClause((Compound)exp, cframe, env, globals);
	      return KStream.theEmptyStream;
	  }

	  public Flowable EvaluateSeriesClause(Compound exp, Frame cframe, Environment env, Globals globals){
	      if(exp == Compound.nil)
	        return KStream.theEmptyStream;
	      if(!exp.car.equalp((Sexp)PatternSymbols.ClauseHead)
	         && (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp((Sexp)PatternSymbols.ClauseHead)))
	        return KStream.theEmptyStream;
	      cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, (Flowable)exp.car));
	      exp = exp.cdr;
	      return BindSeriesRemainder(exp, exp, cframe, env, globals);
	  }

	  public Flowable BindSeriesRemainder(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
	      return cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
	  }

	  /// <summary>
	  /// Same rebuild as ApplyEnvironmentPlan, ending in SeriesBuilder.
	  /// </summary>
	  public Flowable ApplySeriesPlan(Environment env, Globals globals){
	      var rest = env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend((Flowable)Compound.nil);
	      var clause = env.lookupVariable(PatternSymbols.HeadKey).apply(rest, (Flowable)null, globals).crossCons((Flowable)Compound.nil);
	      var rebuilt = env.lookupVariable(PatternSymbols.ConcatFunction).apply(clause, (Flowable)null, globals)
	                      .crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend((Flowable)Compound.nil));
	      var whole = env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(rebuilt);
	      return env.lookupVariable(PatternSymbols.SeriesBuilder).apply(whole, (Flowable)null, globals);
	  }

	  /// <summary>
	  /// Same scan as EvaluateSequence; its matches are rebuilt by ChainBuilder.
	  /// </summary>
	  public Flowable EvaluateChain(Compound exp, Environment env, Globals globals){
	      Frame start = PairFrame.nil;
	      return EvaluateChainFrom(exp, exp, start, env, globals);
	  }

	  public Flowable EvaluateChainFrom(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
	      Frame startFrame = cframe;
	      Flowable found = null;
	      SegmentAtom segment = new SegmentAtom(iseg, exp);
	      cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, (Flowable)segment));
	      for(; exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp))
	        if((found = EvaluateChainTail(exp, cframe, env, globals)) != KStream.theEmptyStream)
	          return found.interleave(new GenericPromise(this, 4, new object[]{exp, iseg, startFrame, env, globals}));
	      return EvaluateChainTail(exp, cframe, env, globals);
	  }

	  public Flowable EvaluateChainTail(Compound exp, Frame cframe, Environment env, Globals globals){
	      if(exp == Compound.nil)
	        return KStream.theEmptyStream;
	      Flowable matched = EvaluateChainItem(exp.car, cframe, env, globals);
	      return matched.flatmap(new GenericInternalFunction(this, 3, new object[]{exp.cdr, env, globals}));
	  }

	  public Flowable EvaluateChainInFrame(Compound exp, Frame cframe, Environment env, Globals globals){
	      return BindChainSegment(exp, exp, cframe, env, globals);
	  }

	  public Flowable BindChainSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
	      return cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
	  }

	  public Flowable EvaluateChainItem(Sexp exp, Frame cframe, Environment env, Globals globals){
	      if((exp = WfeHelper.wfeCheckExpression(exp)) != null)
	        return EvaluateChainClause((Compound)exp, cframe, env, globals);
	      return KStream.theEmptyStream;
	  }

	  public Flowable EvaluateChainClause(Compound exp, Frame cframe, Environment env, Globals globals){
	      if(exp == Compound.nil)
	        return KStream.theEmptyStream;
	      if(!exp.car.equalp((Sexp)PatternSymbols.ClauseHead)
	         && (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp((Sexp)PatternSymbols.ClauseHead)))
	        return KStream.theEmptyStream;
	      cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, (Flowable)exp.car));
	      exp = exp.cdr;
	      return BindChainRemainder(exp, exp, cframe, env, globals);
	  }

	  public Flowable BindChainRemainder(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
	      return cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
	  }

	  /// <summary>
	  /// Same rebuild as ApplyEnvironmentPlan, ending in ChainBuilder.
	  /// </summary>
	  public Flowable ApplyChainPlan(Environment env, Globals globals){
	      var rest = env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend((Flowable)Compound.nil);
	      var clause = env.lookupVariable(PatternSymbols.HeadKey).apply(rest, (Flowable)null, globals).crossCons((Flowable)Compound.nil);
	      var rebuilt = env.lookupVariable(PatternSymbols.ConcatFunction).apply(clause, (Flowable)null, globals)
	                      .crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend((Flowable)Compound.nil));
	      var whole = env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(rebuilt);
	      return env.lookupVariable(PatternSymbols.ChainBuilder).apply(whole, (Flowable)null, globals);
	  }

	  /// <summary>
	  /// Same scan as EvaluateSequence; its matches are rebuilt by BranchBuilder.
	  /// </summary>
	  public Flowable EvaluateBranch(Compound exp, Environment env, Globals globals){
	      Frame start = PairFrame.nil;
	      return EvaluateBranchFrom(exp, exp, start, env, globals);
	  }

	  public Flowable EvaluateBranchFrom(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
	      Frame startFrame = cframe;
	      Flowable found = null;
	      SegmentAtom segment = new SegmentAtom(iseg, exp);
	      cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, (Flowable)segment));
	      for(; exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp))
	        if((found = EvaluateBranchTail(exp, cframe, env, globals)) != KStream.theEmptyStream)
	          return found.interleave(new GenericPromise(this, 1, new object[]{exp, iseg, startFrame, env, globals}));
	      return EvaluateBranchTail(exp, cframe, env, globals);
	  }

	  public Flowable EvaluateBranchTail(Compound exp, Frame cframe, Environment env, Globals globals){
	      if(exp == Compound.nil)
	        return KStream.theEmptyStream;
	      Flowable matched = EvaluateBranchItem(exp.car, cframe, env, globals);
	      return matched.flatmap(new GenericInternalFunction(this, 0, new object[]{exp.cdr, env, globals}));
	  }

	  public Flowable EvaluateBranchInFrame(Compound exp, Frame cframe, Environment env, Globals globals){
	      return BindBranchSegment(exp, exp, cframe, env, globals);
	  }

	  public Flowable BindBranchSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
	      return cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
	  }

	  public Flowable EvaluateBranchItem(Sexp exp, Frame cframe, Environment env, Globals globals){
	      if((exp = WfeHelper.wfeCheckExpression(exp)) != null)
	        return EvaluateBranchClause((Compound)exp, cframe, env, globals);
	      return KStream.theEmptyStream;
	  }

	  public Flowable EvaluateBranchClause(Compound exp, Frame cframe, Environment env, Globals globals){
	      if(exp == Compound.nil)
	        return KStream.theEmptyStream;
	      if(!exp.car.equalp((Sexp)PatternSymbols.ClauseHead)
	         && (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp((Sexp)PatternSymbols.ClauseHead)))
	        return KStream.theEmptyStream;
	      cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, (Flowable)exp.car));
	      exp = exp.cdr;
	      return BindBranchRemainder(exp, exp, cframe, env, globals);
	  }

	  public Flowable BindBranchRemainder(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
	      return cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
	  }

	  /// <summary>
	  /// Same rebuild as ApplyEnvironmentPlan, ending in BranchBuilder.
	  /// </summary>
	  public Flowable ApplyBranchPlan(Environment env, Globals globals){
	      var rest = env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend((Flowable)Compound.nil);
	      var clause = env.lookupVariable(PatternSymbols.HeadKey).apply(rest, (Flowable)null, globals).crossCons((Flowable)Compound.nil);
	      var rebuilt = env.lookupVariable(PatternSymbols.ConcatFunction).apply(clause, (Flowable)null, globals)
	                      .crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend((Flowable)Compound.nil));
	      var whole = env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(rebuilt);
	      return env.lookupVariable(PatternSymbols.BranchBuilder).apply(whole, (Flowable)null, globals);
	  }

	  /// <summary>
	  /// Dispatch for deferred steps. Each builder owns three labels: the lowest binds the tail
	  /// after a match, the middle resumes the scan one item further on, and the highest rebuilds
	  /// from a finished frame. Branch uses 0 to 2, Chain 3 to 5, Series 6 to 8 and Sequence 9 to
	  /// 11; these numbers must stay in step with those passed to GenericInternalFunction and
	  /// GenericPromise.
	  /// </summary>
	  public override Flowable call(int label, object[] state, Sexp arg){
	    Flowable result = null;
	    switch(label){
	      case  0:
	        result=EvaluateBranchInFrame((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
	        break;
	      // Resumes from the item after the one that matched, with the frame from before the
	      // prefix binding, so the next candidate gets a fresh prefix.
	      case  1:
	        result=EvaluateBranchFrom(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
	        break;
	      // The stream element is a frame; adjoining it makes the captured bindings visible to the
	      // plan as variables.
	      case  2:
	        InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
		 result=ApplyBranchPlan(InternalFunction.addjoinresult, (Globals)state[0]);
	        break;
	      case  3:
	        result=EvaluateChainInFrame((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
	        break;
	      case  4:
	        result=EvaluateChainFrom(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
	        break;
	      case  5:
	        InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
		 result=ApplyChainPlan(InternalFunction.addjoinresult, (Globals)state[0]);
	        break;
	      case  6:
	        result=EvaluateSeriesInFrame((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
	        break;
	      case  7:
	        result=EvaluateSeriesFrom(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
	        break;
	      case  8:
	        InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
		 result=ApplySeriesPlan(InternalFunction.addjoinresult, (Globals)state[0]);
	        break;
	      case  9:
	        result=EvaluateSequenceInFrame((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
	        break;
	      case 10:
	        result=EvaluateSequenceFrom(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
	        break;
	      case 11:
	        InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
		 result=ApplyEnvironmentPlan(InternalFunction.addjoinresult, (Globals)state[0]);
	        break;
	      }		
	      return result;
	  }


	  private int closureid=0;
	  public ClauseClosure(int cid, Environment env, Globals globals):base(env){
	      this.closureid=cid;
	  }
	  /// <summary>
	  /// closureid picks the builder: 3 Sequence, 2 Series, 1 Chain, 0 Branch. Any other id leaves
	  /// step null, so nothing matches and result stays null.
	  /// </summary>
	  public override Flowable apply(Compound args, Flowable exp, Globals globals){
	      Flowable result = null;
              Flowable step = null;

	      switch(closureid){
	      case 3:
		   step = EvaluateSequence(args, env, globals);
		   if(step!=KStream.theEmptyStream)
		   { if(exp!=PatternSymbols.TerminatorKey) 
				result = ApplyEnvironmentPlan(env.adjoin((Frame)step.getHead()), globals);
		     else 
		    	result = step.flatmap(new GenericInternalFunction(this, 11, new object[]{globals}));
		   } 
		   break;
	      case 2:
		   step = EvaluateSeries(args, env, globals);
		   if(step!=KStream.theEmptyStream)
		   { if(exp!=PatternSymbols.TerminatorKey) 
				result = ApplySeriesPlan(env.adjoin((Frame)step.getHead()), globals);
		     else 
		    	result = step.flatmap(new GenericInternalFunction(this, 8, new object[]{globals}));
		   } 
		   break;
	      case 1:
		   step = EvaluateChain(args, env, globals);
		   if(step!=KStream.theEmptyStream)
		   { if(exp!=PatternSymbols.TerminatorKey) 
				result = ApplyChainPlan(env.adjoin((Frame)step.getHead()), globals);
		     else 
		    	result = step.flatmap(new GenericInternalFunction(this, 5, new object[]{globals}));
		   } 
		   break;
	      case 0:
		   step = EvaluateBranch(args, env, globals);
		   if(step!=KStream.theEmptyStream)
		   { if(exp!=PatternSymbols.TerminatorKey) 
				result = ApplyBranchPlan(env.adjoin((Frame)step.getHead()), globals);
		     else 
		    	result = step.flatmap(new GenericInternalFunction(this, 2, new object[]{globals}));
		   } 
		   break;
	      }
	      // No match: TerminatorKey yields an empty stream, a symbol is handed back as the result,
	      // and anything else is rejected with OutOfTheLanguageException.
	      if(step == KStream.theEmptyStream)
		    if(exp==PatternSymbols.TerminatorKey)
			  result = KStream.theEmptyStream;
		    else if(exp is SymbolAtom)
			      result = exp;
		    else throw new OutOfTheLanguageException(exp);
	      return result;
	  }
	}
}
