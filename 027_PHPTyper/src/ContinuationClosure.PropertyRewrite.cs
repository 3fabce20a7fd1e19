/*
 * Rewrites one matched function node in a typer's s-expression tree. The FilterMatches and
 * FilterByPredicate filters keep a pattern-match frame only when the bound OrigFunc equals a given
 * marker. MatchFunctorArguments and BindTwoArguments take an EPair node apart into SymbName and
 * TAtom. DefineRuntimeBindings uses those bindings to define derived variables and rebuild the
 * node around its neighbours. ResolveLiteralKind picks a prefix by keyword, which
 * ExecuteWithSavedState joins to SymbName while it rewrites the body with declaration state saved
 * and then restored. DispatchExpression sorts single argument definitions, recording typed
 * parameter-array names in ArgNames.
 */
namespace PHPTyper
{
	public partial class ContinuationClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Keeps a match only if CheckOperands succeeds in an environment extended by the match
		/// frame. The result is the original matchresult, the empty stream, or a per-solution
		/// flatmap.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable FilterMatches( Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// An empty match has no frame to adjoin, so it is passed straight through as no
			// solution.
			if(matchresult==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			else
			{
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp1;
				
				// The match result is cast to a Frame, so a non-empty matchresult must be a frame
				// of bindings such as BindExpression returns.
				exp1=CheckOperands(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matchresult),globals);
				// Three outcomes are possible: no solutions, exactly one solution tested here, or
				// several solutions, each handled by the internal function below.
				if(exp1==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					exp1=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else if(exp1.isSingletonStream()) {
					// Any single solution other than Globals.FALSE counts as success. For example,
					// a lone true value returns matchresult unchanged, while FALSE drops the match
					// to the empty stream.
					if(exp1!=Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)
						exp1=matchresult;
					else
						exp1=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
				
				else
					exp1=exp1.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,8,new object[]{matchresult}));
				
				return exp1;
			}
		}
		
		/// <summary>
		/// Applies IsEqual to the OrigFunc binding and the PropSetMarker value, then branches on
		/// the outcome through an internal conditional. It needs OrigFunc bound in env, which
		/// FilterMatches does by adjoining the match frame.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckOperands( Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
			=>env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.OrigFunc).crossCons(env.lookupVariable(TyperSymbols.PropSetMarker).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(942,941,this,env,globals));
		
		/// <summary>
		/// Always succeeds: it binds OrigFunc to the whole expression in a new frame and returns
		/// that frame as a single solution.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindExpression( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.OrigFunc,exp));
			
			return cframe;
		}
		
		/// <summary>
		/// Same filter shape as FilterMatches, but the test is CheckPredicate, which compares
		/// against PropLetMarker instead of PropSetMarker.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable FilterByPredicate( Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(matchresult==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			else
			{
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp;
				
				// Like FilterMatches, this casts matchresult to a Frame before adjoining it. Only
				// the empty-stream case is screened out first.
				exp=CheckPredicate(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matchresult),globals);
				if(exp==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					exp=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else if(exp.isSingletonStream()) {
					// Only a lone Globals.FALSE rejects the match; any other single value keeps
					// matchresult as the surviving solution.
					if(exp!=Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)
						exp=matchresult;
					else
						exp=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
				
				else
					exp=exp.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,7,new object[]{matchresult}));
				
				return exp;
			}
		}
		
		/// <summary>
		/// Compares OrigFunc with the PropLetMarker value using IsEqual and continues through an
		/// internal conditional, so OrigFunc must already be bound in env.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckPredicate( Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
			=>env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.OrigFunc).crossCons(env.lookupVariable(TyperSymbols.PropLetMarker).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(940,939,this,env,globals));
		
		/// <summary>
		/// Same as BindExpression: it binds the matched expression to OrigFunc and cannot fail.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindExpressionValue( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.OrigFunc,exp));
			
			return cframe;
		}
		
		/// <summary>
		/// Succeeds only when exp is a compound whose functor WfeHelper accepts as EPair. The
		/// operands after the functor are then handed to BindTwoArguments.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorArguments( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// exp is reassigned to the helper's result, and the cast below relies on that result
			// being a Compound whenever it is non-null.
			if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.EPair))!=null) {
				return BindTwoArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
			}
			
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Requires exactly two operands. A list of length 1 or 3 yields the empty stream, meaning
		/// no match.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTwoArguments( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp.Length()==2) {
				// The first operand becomes SymbName, which DefineRuntimeBindings later places in
				// the rebuilt node and ExecuteWithSavedState joins to a prefix.
				cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.SymbName,exp.car));
				
				exp=exp.cdr;
				// The second operand becomes TAtom, the value that DefineRuntimeBindings matches
				// against to derive SolvedArgs.
				cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.TAtom,exp.car));
				
				exp=exp.cdr;
				return cframe;
			}
			
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Builds the rewritten node in steps. Each derived variable is defined in env and forced
		/// at once, because later steps read the earlier ones: ArgNames and ChangedStatements must
		/// exist before the emptiness test, and all of them before the final Segment is assembled.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineRuntimeBindings( Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// ArgNames starts as an empty segment. UpdateAndReturnArgument later prepends names to
			// it, and ExecuteWithSavedState copies it into SymbDeclsToIgnore.
			env.defineVariable(TyperSymbols.ArgNames,env.lookupVariable(TyperSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals)).forceAllSolutions();
			// SolvedArgs comes from running the pattern (Dynamic Args GivenArgs) against TAtom
			// through MUtils.theexecuting. This needs TAtom to be bound, for example by
			// BindTwoArguments.
			env.defineVariable(TyperSymbols.SolvedArgs,Zenletia.Kablok.Runtime.matcher.MUtils.theexecuting(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(TyperSymbols.Dynamic,new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(TyperSymbols.Args,new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(TyperSymbols.GivenArgs,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),env.lookupVariable(TyperSymbols.TAtom))).forceAllSolutions();
			env.defineVariable(TyperSymbols.SolvedArgType,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
			// PrevMsgs is reset to an empty segment here. It is still spliced into the result
			// after Prev.
			env.defineVariable(TyperSymbols.PrevMsgs,env.lookupVariable(TyperSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals)).forceAllSolutions();
			// ChangedType depends on whether TypeSymbol equals the value produced by calling
			// VoidMarker with no arguments; an internal conditional chooses the value for each
			// case.
			env.defineVariable(TyperSymbols.ChangedType,env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.TypeSymbol).crossCons(env.lookupVariable(TyperSymbols.VoidMarker).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(892,891,this,env,globals))).forceAllSolutions();
			// ChangedArgs maps a new closure, variant 1 bound to this env, over every element of
			// Args using MapSegment.
			env.defineVariable(TyperSymbols.ChangedArgs,env.lookupVariable(TyperSymbols.MapSegment).apply(new ContinuationClosure(1,env,globals).crossCons(env.lookupVariable(TyperSymbols.Args).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals)).forceAllSolutions();
			// ChangedStatements is derived from IsBody through an internal conditional, so it
			// reflects whether the node has a body.
			env.defineVariable(TyperSymbols.ChangedStatements,env.lookupVariable(TyperSymbols.IsBody).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(934,933,this,env,globals))).forceAllSolutions();
			// Evaluated only for its effects. It tests whether ChangedStatements is an empty
			// segment and chains two conditionals. Because ExecuteWithSavedState reassigns
			// ChangedStatements, any such effect must land before the final read below.
			env.lookupVariable(TyperSymbols.IsEmptySegment).apply(env.lookupVariable(TyperSymbols.ChangedStatements).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(936,935,this,env,globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(938,937,this,env,globals)).forceAllSolutions();
			
			// Assembles the output: Prev, then PrevMsgs, then a new OrigFunc node, then Rest. The
			// node's contents are IsRenames, Attributes, IsDefault, Modifiers and ChangedType
			// spliced in, then SymbName as a single element, an ArgListMarker node built from
			// ChangedArgs, and finally ChangedStatements spliced in.
			return env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.Prev).crossAppend(env.lookupVariable(TyperSymbols.PrevMsgs).crossAppend(env.lookupVariable(TyperSymbols.OrigFunc).apply(env.lookupVariable(TyperSymbols.IsRenames).crossAppend(env.lookupVariable(TyperSymbols.Attributes).crossAppend(env.lookupVariable(TyperSymbols.IsDefault).crossAppend(env.lookupVariable(TyperSymbols.Modifiers).crossAppend(env.lookupVariable(TyperSymbols.ChangedType).crossAppend(env.lookupVariable(TyperSymbols.SymbName).crossCons(env.lookupVariable(TyperSymbols.ArgListMarker).apply(env.lookupVariable(TyperSymbols.ChangedArgs).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.ChangedStatements).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))),null,globals).crossCons(env.lookupVariable(TyperSymbols.Rest).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),null,globals);
		}
		
		/// <summary>
		/// Rewrites ChangedStatements inside a bracket: NewVarDecls is saved and emptied first,
		/// then restored afterwards. The result symbol is registered with AddSymbol before
		/// CorrectAst runs and removed again at the end. Reordering these steps would leak the
		/// temporary declarations or the symbol into the surrounding state.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExecuteWithSavedState( Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// The saved copy must be taken before NewVarDecls is reset on the next line, or the
			// outer declarations would be lost when it is restored.
			env.defineVariable(TyperSymbols.TmpNewVarDecls,env.lookupVariable(TyperSymbols.NewVarDecls)).forceAllSolutions();
			env.setVariable(TyperSymbols.NewVarDecls,env.lookupVariable(TyperSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals)).forceAllSolutions();
			// While the body is corrected, every name gathered in ArgNames is put in the ignore
			// list.
			env.setVariable(TyperSymbols.SymbDeclsToIgnore,env.lookupVariable(TyperSymbols.ArgNames)).forceAllSolutions();
			// ResultSymbName is the ResolveLiteralKind prefix joined to SymbName with
			// StringAppend. If no keyword matches, the prefix is CachedConstants.m11372.
			env.defineVariable(TyperSymbols.ResultSymbName,env.lookupVariable(TyperSymbols.StringAppend).apply(ResolveLiteralKind(env,globals).crossCons(env.lookupVariable(TyperSymbols.SymbName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals)).forceAllSolutions();
			// The symbol is added before SubBodyVars is captured and CorrectAst runs, so both can
			// see it.
			env.lookupVariable(TyperSymbols.AddSymbol).apply(env.lookupVariable(TyperSymbols.ResultSymbName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).forceAllSolutions();
			// SubBodyVars is the frame that FrameOf returns for SymbolWord. It is passed to
			// CorrectAst as its second argument.
			env.defineVariable(TyperSymbols.SubBodyVars,env.lookupVariable(TyperSymbols.FrameOf).apply(env.lookupVariable(TyperSymbols.SymbolWord).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals)).forceAllSolutions();
			// Only the first element of ChangedStatements is corrected, using SegmentFirst. The
			// result is wrapped back into a one-element Segment, so any further elements are not
			// carried over.
			env.setVariable(TyperSymbols.ChangedStatements,env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.CorrectAst).apply(env.lookupVariable(TyperSymbols.SegmentFirst).apply(env.lookupVariable(TyperSymbols.ChangedStatements).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.SubBodyVars).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals)).forceAllSolutions();
			env.setVariable(TyperSymbols.SymbDeclsToIgnore,env.lookupVariable(TyperSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals)).forceAllSolutions();
			env.setVariable(TyperSymbols.NewVarDecls,env.lookupVariable(TyperSymbols.TmpNewVarDecls)).forceAllSolutions();
			
			return env.lookupVariable(TyperSymbols.RemoveSymbol).apply(env.lookupVariable(TyperSymbols.ResultSymbName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);
		}
		
		/// <summary>
		/// Chooses a prefix from the head of PropPart. Three keyword constants are tried in a fixed
		/// order, and each one evaluates its own prefix variable against TyperEnv. Any other value
		/// falls back to a cached constant.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveLiteralKind( Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Only the first solution of PropPart is examined; any others are ignored.
			var exp=env.lookupVariable(TyperSymbols.PropPart).getHead();
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable frame=null;
			var cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			// The matchers return cframe unchanged on a hit, so the frame adjoined here adds no
			// bindings. It is only the test that chooses which branch runs.
			if((frame=MatchThirdKeyword(exp,cframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
				env=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead());
				return env.lookupVariable(TyperSymbols.Eval).apply(env.lookupVariable(TyperSymbols.PropLetPrefix).crossCons(env.lookupVariable(TyperSymbols.TyperEnv).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
			}
			
			else if((frame=MatchSecondKeyword(exp,cframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
				env=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead());
				return env.lookupVariable(TyperSymbols.Eval).apply(env.lookupVariable(TyperSymbols.PropSetPrefix).crossCons(env.lookupVariable(TyperSymbols.TyperEnv).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
			}
			
			else if((frame=MatchFirstKeyword(exp,cframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
				env=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead());
				return env.lookupVariable(TyperSymbols.Eval).apply(env.lookupVariable(TyperSymbols.PropGetPrefix).crossCons(env.lookupVariable(TyperSymbols.TyperEnv).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
			}
			
			else if((frame=BindAsSymbol(exp,cframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
				// The catch-all binds the value to XAtom, but this branch returns the fixed
				// constant without reading that binding.
				return CachedConstants.m11372;
			}
			
			// Reached only if BindAsSymbol yields the empty stream.
			return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
		}
		
		/// <summary>
		/// Always succeeds: it binds XAtom to the given expression in the frame.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindAsSymbol( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.XAtom,expr));
			
			return cframe;
		}
		
		/// <summary>
		/// Returns cframe untouched when expr is equal to CachedConstants.m12802 under equalp, and
		/// the empty stream otherwise.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstKeyword( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(!expr.equalp(CachedConstants.m12802))
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			
			else
				return cframe;
		}
		
		/// <summary>
		/// Matches equalp against CachedConstants.m12800 and adds no bindings on success.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSecondKeyword( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(!expr.equalp(CachedConstants.m12800))
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			
			else
				return cframe;
		}
		
		/// <summary>
		/// Matches equalp against CachedConstants.m12798. ResolveLiteralKind tries this matcher
		/// first.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchThirdKeyword( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(!expr.equalp(CachedConstants.m12798))
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			
			else
				return cframe;
		}
		
		/// <summary>
		/// Accepts a list of exactly one element and binds it to ArgDef. For example, (x) binds
		/// ArgDef to x, while nil or (x y) give the empty stream.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			// The list must be non-nil and have nil as its tail, which is the one-element test.
			if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
				cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.ArgDef,exp.car));
				
				return cframe;
			}
			
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Passes its arguments straight through to DispatchExpression.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable ValidateExpression( Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
			=>DispatchExpression(env,globals);
		
		/// <summary>
		/// Sorts the first solution of ArgDef through three patterns in turn: MatchPattern leads to
		/// Solve, a typed parameter-array argument leads to UpdateAndReturnArgument, and anything
		/// else is returned unchanged through XAtom.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchExpression( Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// ArgDef has to be bound already, for example by MatchSingleArgument.
			var exp=env.lookupVariable(TyperSymbols.ArgDef).getHead();
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable frame=null;
			var cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			// Each successful matcher's frame is adjoined to env, so the branch it leads to can
			// look up the variables that matcher bound.
			if((frame=MatchPattern(exp,cframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
				env=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead());
				return Solve(env,globals);
			}
			
			else if((frame=MatchTypedArgument(exp,cframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
				// MatchTypedArgument has bound ArgName, which UpdateAndReturnArgument reads.
				env=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead());
				return UpdateAndReturnArgument(env,globals);
			}
			
			else if((frame=BindFallbackSymbol(exp,cframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
				env=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead());
				// The fallback hands back the original argument expression, bound a moment earlier
				// as XAtom.
				return env.lookupVariable(TyperSymbols.XAtom);
			}
			
			// Reached only if BindFallbackSymbol yields the empty stream.
			return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
		}
		
		/// <summary>
		/// Always succeeds: it binds XAtom to expr, giving DispatchExpression its catch-all case.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFallbackSymbol( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.XAtom,expr));
			
			return cframe;
		}
		
		/// <summary>
		/// Prepends ArgName to ArgNames with ConsSegment and returns ArgDef unchanged. Recording
		/// the name is therefore a side effect, and the argument itself is left as it was.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable UpdateAndReturnArgument( Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// setVariable updates the ArgNames binding seen from env, so the new name is there
			// later when ExecuteWithSavedState copies ArgNames into SymbDeclsToIgnore.
			env.setVariable(TyperSymbols.ArgNames,env.lookupVariable(TyperSymbols.ConsSegment).apply(env.lookupVariable(TyperSymbols.ArgName).crossCons(env.lookupVariable(TyperSymbols.ArgNames).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals)).forceAllSolutions();
			
			return env.lookupVariable(TyperSymbols.ArgDef);
		}
		
		/// <summary>
		/// Succeeds only when the functor is ParamArrayArgMarker. The operand list after the
		/// functor is passed to BindTypedArgument.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedArgument( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// As in MatchFunctorArguments, exp is replaced by the helper's result, which is cast
			// to Compound when it is non-null.
			if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.ParamArrayArgMarker))!=null) {
				return BindTypedArgument(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
			}
			
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Requires exactly one operand that AMHelper.isType accepts as TLang. It binds that
		/// operand to ArgName; otherwise it gives the empty stream.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTypedArgument( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
				// The type check comes after the arity check, so isType only ever sees the single
				// operand.
				if(Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TyperSymbols.TLang,exp.car,env,globals))
					cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.ArgName,exp.car));
				
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				return cframe;
			}
			
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
	}
}
