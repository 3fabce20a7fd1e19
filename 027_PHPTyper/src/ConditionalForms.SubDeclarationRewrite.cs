/*
 * Matches and rewrites sub-declaration forms for the typer. Pattern matchers return either a
 * binding Frame or the shared KStream.theEmptyStream, and rule bodies read and write variables in
 * an Environment. ApplyPattern, MatchPairForm, MatchSingleFunctor and MatchSolutionFunctor check a
 * functor symbol and pass its argument list to a body matcher, which adds Bindings to a Frame.
 * SolveQuery tries its matchers in a fixed order, adjoins the first frame to the environment and
 * runs the matching rule body. InitializeBindings defines the working variables and assembles the
 * rewritten declaration; RunIterativeExpansion saves, replaces and restores shared variables
 * around a pass over the statements.
 */
namespace PHPTyper
{
	using System;
	using System.CodeDom;
	using System.CodeDom.Compiler;
	using System.Security.Permissions;
	using Zenletia.Kablok.Runtime.utils;
	using matcher = Zenletia.Kablok.Runtime.matcher;
	using evaluator = Zenletia.Kablok.Runtime.evaluator;
	using streams = Zenletia.Kablok.Runtime.evaluator.streams;
	using output = Zenletia.Kablok.Runtime.evaluator.output;
	using parser = Zenletia.Kablok.Runtime.parser;
	using sexpressions = Zenletia.Kablok.Runtime.parser.sexpressions;
	using atoms = Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using compounds = Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using macro = Zenletia.Kablok.Runtime.macro;
	using environments = Zenletia.Kablok.Runtime.evaluator.environments;
	using values = Zenletia.Kablok.Runtime.parser.values;

	public partial class ConditionalForms : sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Matches a form headed by TyperSymbols.RenamesToMarker. wfeFunctorCheckExpression returns
		/// null when the functor does not match, and the empty stream is returned. Otherwise its
		/// result is cast to Compound, and only the cdr (the arguments after the functor) goes to
		/// ApplyPatternBody.
		/// </summary>
		public streams::Flowable ApplyPattern(
			sexpressions::Sexp exp,
			environments::Frame cframe,
			environments::Environment env,
			evaluator::Globals globals)
		{
			if ((exp = matcher::WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.RenamesToMarker)) != null)
				return ApplyPatternBody(
				  ((sexpressions::compounds.Compound)exp).cdr,
				  cframe,
				  env,
				  globals);
			else
				return evaluator::streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// If SAtom is already bound in the frame, the arguments must repeat that bound segment
		/// exactly. If it is not bound, MatchSegmentLoop tries to bind it.
		/// </summary>
		public streams::Flowable ApplyPatternBody(
			sexpressions::compounds.Compound exp,
			environments::Frame cframe,
			environments::Environment env,
			evaluator::Globals globals)
		{
			if (cframe.getValue(TyperSymbols.SAtom) != null)
				return MatchSegmentBinding(exp, cframe, env, globals);
			else
				return MatchSegmentLoop(exp, exp, cframe, env, globals);
		}


        /// <summary>
        /// Binds SAtom to a SegmentAtom that starts at iseg and ends at exp, so it starts out
        /// empty. The end is moved forward in place with setEnd while exp walks the list. For exp =
        /// (a b), the end moves to (b) and then to nil, and the final CheckEmptyTail2 returns a
        /// frame whose segment spans (a b).
        /// </summary>
        public streams::Flowable MatchSegmentLoop(
		   sexpressions::compounds.Compound exp,
		   sexpressions::compounds.Compound iseg,
		   environments::Frame cframe,
		   environments::Environment env,
		   evaluator::Globals globals)
        {
            // Keeps the caller's frame without the SAtom binding, to be handed to the deferred
            // GenericPromise.
            environments::Frame tframe = cframe;
            streams::Flowable firstsol;
            sexpressions::atoms.SegmentAtom seg;

            seg = new sexpressions::atoms.SegmentAtom(iseg, exp);
            // The Binding holds the same seg object, so later setEnd calls change the segment seen
            // through cframe.
            cframe = cframe.addBinding(new environments.Binding(TyperSymbols.SAtom, seg));
            for (; exp != sexpressions::compounds.Compound.nil; exp = exp.cdr, seg.setEnd(exp))
            {
                // A frame found here is interleaved with a GenericPromise that receives this
                // object, the index 9 and the current exp, iseg, the saved tframe, env and
                // globals.
                if ((firstsol = CheckEmptyTail2(exp, cframe, env, globals)) != evaluator::streams.KStream.theEmptyStream)
                    return firstsol.interleave(new GenericPromise(this, 9, new object[] { exp, iseg, tframe, env, globals }));
            }
            // Reached with exp equal to nil, so this returns cframe with the segment covering the
            // whole remaining list.
            return CheckEmptyTail2(exp, cframe, env, globals);
        }

		/// <summary>
		/// Compares the remaining arguments, element by element, against the segment already bound
		/// to SAtom, then requires that nothing is left over. With a bound segment (x y), the input
		/// (x y) succeeds, while (x y z) and (x) fail.
		/// </summary>
		public streams::Flowable MatchSegmentBinding(
			sexpressions::compounds.Compound exp,
			environments::Frame cframe,
			environments::Environment env,
			evaluator::Globals globals)
		{
			sexpressions::compounds.Compound iend ;
			sexpressions::compounds.Compound istart ;
			// Uses the first value of the SAtom binding. Anything other than a SegmentAtom is
			// treated as an invalid state and throws.
			sexpressions::Sexp bvalue = (cframe.getBinding(TyperSymbols.SAtom)).firstValue();
			if (bvalue is sexpressions::atoms.SegmentAtom)
			{
				sexpressions::atoms.SegmentAtom bseg = (sexpressions::atoms.SegmentAtom)bvalue;
				iend = bseg.getEnd();
				istart = bseg.getStart();
			}
			else
				throw new Exception("Matcher evaluation error #3055: Invalid binding of segment");
			// istart walks the bound segment up to its end, and exp advances in step with it. If
			// the input runs out first, the match fails.
			for (; istart != iend; istart = istart.cdr, exp = exp.cdr)
				if (exp != sexpressions::compounds.Compound.nil)
				{
					// Elements are compared with equalp, not by reference.
					if (!exp.car.equalp(istart.car))
						return evaluator::streams.KStream.theEmptyStream;
				}
				else
					return evaluator::streams.KStream.theEmptyStream;
			// After the whole segment has been consumed, the match only succeeds if exp is exactly
			// nil.
			return CheckSegmentEnd(exp, cframe, env, globals);
		}

		/// <summary>
		/// Succeeds with the unchanged frame only when no input is left. A frame is itself returned
		/// as the Flowable result.
		/// </summary>
		public streams::Flowable CheckSegmentEnd(
		   sexpressions::compounds.Compound exp,
		   environments::Frame cframe,
		   environments::Environment env,
		   evaluator::Globals globals)
		{
			if (exp == sexpressions::compounds.Compound.nil)
				return cframe;
			else
				return evaluator::streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Has the same test as CheckSegmentEnd: an empty tail yields cframe, and any other tail
		/// yields the empty stream.
		/// </summary>
		public streams::Flowable CheckEmptyTail2(
			sexpressions::compounds.Compound exp,
			environments::Frame cframe,
			environments::Environment env,
			evaluator::Globals globals)
		{
			if (exp == sexpressions::compounds.Compound.nil)
				return cframe;
			else
				return evaluator::streams.KStream.theEmptyStream;
		}


		/// <summary>
		/// Matches a form headed by TyperSymbols.EPair and passes its argument list to
		/// BindPairArguments.
		/// </summary>
		public streams::Flowable MatchPairForm(
		  sexpressions::Sexp exp,
		  environments::Frame cframe,
		  environments::Environment env,
		  evaluator::Globals globals)
		{
			if ((exp = matcher::WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.EPair)) != null)
				return BindPairArguments(
				  ((parser::sexpressions.compounds.Compound)exp).cdr,
				  cframe,
				  env,
				  globals);
			else
				return evaluator::streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Accepts exactly two arguments. The first is bound to SymbName and the second to TAtom.
		/// Any other length fails without adding a binding.
		/// </summary>
		public streams::Flowable BindPairArguments(
		  sexpressions::compounds.Compound exp,
		  environments::Frame cframe,
		  environments::Environment env,
		  evaluator::Globals globals)
		{
			if (exp.Length() == 2)
			{
				cframe = cframe.addBinding(
				  new environments::Binding(TyperSymbols.SymbName, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(
				  new environments::Binding(TyperSymbols.TAtom, exp.car));
				exp = exp.cdr;
				return cframe;
			}
			else
			  return evaluator::streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Defines the working variables in a fixed order, runs the statement check for its side
		/// effects, and then returns the rebuilt declaration. Each defineVariable result is cast to
		/// Sexp and forced, so a definition is complete before the next one reads env.
		/// </summary>
		public streams::Flowable InitializeBindings(
		  environments::Environment env,
		  evaluator::Globals globals)
		{
			((sexpressions.Sexp)env.defineVariable(
			   TyperSymbols.ArgNames,
			   env.lookupVariable(
				   TyperSymbols.Segment).apply(
					 sexpressions::compounds.Compound.nil,
					 null, globals)))
			 .forceAllSolutions();

			((sexpressions.Sexp)env.defineVariable(
			   TyperSymbols.SolvedArgs,
			   matcher::MUtils.theexecuting(
				 new sexpressions::compounds.Compound(
				   TyperSymbols.Dynamic,
				   new sexpressions::compounds.Compound(
					   TyperSymbols.Args,
					   new sexpressions::compounds.Compound(
						 TyperSymbols.GivenArgs,
						 sexpressions::compounds.Compound.nil))),
				   env.lookupVariable(TyperSymbols.TAtom)
			 )))
			 .forceAllSolutions();

			((sexpressions.Sexp)env.defineVariable(
			   TyperSymbols.StaticRetType,
			   matcher::MUtils.theexecuting(
				 new sexpressions::compounds.Compound(
				   TyperSymbols.StaticKeyword,
					   new sexpressions::compounds.Compound(
						 TyperSymbols.Obj,
						 sexpressions::compounds.Compound.nil)),
				   env.lookupVariable(TyperSymbols.TAtom)
			 )))
			 .forceAllSolutions();

			((sexpressions.Sexp)env.defineVariable(
			  TyperSymbols.SolvedArgType,
			  sexpressions::compounds.Compound.nil))
			.forceAllSolutions();

			((sexpressions.Sexp)env.defineVariable(
			  TyperSymbols.PrevMsgs,
			  env.lookupVariable(
				TyperSymbols.Segment).apply(
				  sexpressions::compounds.Compound.nil,
				  null, globals)))
			.forceAllSolutions();

			((sexpressions.Sexp)env.defineVariable(
			   TyperSymbols.ChangedType,
			   env.lookupVariable(
				 TyperSymbols.IsType)
				 .flatmap(
				   new ifinternalfunction(1034, 1033, this, env, globals))
				   .flatmap(
			 new ifinternalfunction(1036, 1035, this, env, globals))))
			.forceAllSolutions();

			((sexpressions::Sexp)env.defineVariable(
			   TyperSymbols.ChangedArgs,
			   env.lookupVariable(
				   TyperSymbols.MapSegment)
				   .apply(
					 new  ConditionalForms(1, env, globals)
						.crossCons(
						  env.lookupVariable(TyperSymbols.Args)
							 .crossCons(
							   sexpressions::compounds.Compound.nil)),
					 null, globals)))
			 .forceAllSolutions();

			((sexpressions::Sexp)env.defineVariable(
			   TyperSymbols.ChangedStatements,
			   env.lookupVariable(TyperSymbols.Statements)))
			 .forceAllSolutions();

			// Passes ChangedStatements to IsEmptySegment and runs the result through two
			// conditional steps. The stream is forced and its value discarded, so only effects on
			// env matter here.
			env.lookupVariable(
				TyperSymbols.IsEmptySegment)
				.apply(
				  env.lookupVariable(TyperSymbols.ChangedStatements).crossCons(sexpressions::compounds.Compound.nil),
					  null, globals)
				.flatmap(
				  new ifinternalfunction(1080, 1079, this, env, globals))
				.flatmap(
				  new ifinternalfunction(1082, 1081, this, env, globals))
				.forceAllSolutions();

			// Builds Segment(Prev ++ PrevMsgs ++ (marker-form . Rest)). The marker form is
			// SubDeclMarker applied to Attributes, IsRenames, Modifiers and ChangedType, followed
			// by SymbName, ArgListMarker(ChangedArgs) and the LabelStatements list with
			// ChangedStatements appended. crossCons puts a single value in front, while
			// crossAppend splices a list.
			return
				env.lookupVariable(
				  TyperSymbols.Segment)
				.apply(
				  env.lookupVariable(TyperSymbols.Prev)
				.crossAppend(
				  env.lookupVariable(TyperSymbols.PrevMsgs)
				.crossAppend(
				  env.lookupVariable(TyperSymbols.SubDeclMarker)
				  .apply(
					env.lookupVariable(TyperSymbols.Attributes)
					.crossAppend(
					  env.lookupVariable(TyperSymbols.IsRenames)
					  .crossAppend(
						env.lookupVariable(TyperSymbols.Modifiers)
						.crossAppend(
						  env.lookupVariable(TyperSymbols.ChangedType)
						  .crossAppend(
							env.lookupVariable(TyperSymbols.SymbName)
							.crossCons(
							  env.lookupVariable(TyperSymbols.ArgListMarker)
							  .apply(
								env.lookupVariable(TyperSymbols.ChangedArgs)
								  .crossAppend(
									sexpressions::compounds.Compound.nil),
								null, globals)
							  .crossCons(
								env.lookupVariable(TyperSymbols.LabelStatements)
								.crossAppend(
								  env.lookupVariable(TyperSymbols.ChangedStatements)
									.crossAppend(
									  sexpressions::compounds.Compound.nil)))))))),
					null, globals)
				  .crossCons(
					env.lookupVariable(TyperSymbols.Rest)
					  .crossAppend(
						sexpressions::compounds.Compound.nil)))),
				  null, globals);
		}
		/// <summary>
		/// Works on ChangedStatements under temporary settings and restores them afterwards.
		/// NewVarDecls is saved in TmpNewVarDecls and replaced by an empty Segment.
		/// SymbDeclsToIgnore is set to ArgNames. SymbName is added as a symbol before the pass and
		/// removed at the end.
		/// </summary>
		public streams::Flowable RunIterativeExpansion(
		  environments::Environment env,
		  evaluator::Globals globals)
		{
			((sexpressions.Sexp)env.defineVariable(
				TyperSymbols.TmpNewVarDecls,
				env.lookupVariable(TyperSymbols.NewVarDecls)))
				.forceAllSolutions();

			// Starts the pass with an empty NewVarDecls. The outer value is kept in
			// TmpNewVarDecls, which must be defined first or it would be lost.
			env.setVariable(
				TyperSymbols.NewVarDecls,
				env.lookupVariable(TyperSymbols.Segment)
				.apply(
				  sexpressions::compounds.Compound.nil,
				  null, globals))
			  .forceAllSolutions();

			env.setVariable(
				TyperSymbols.SymbDeclsToIgnore,
				env.lookupVariable(TyperSymbols.ArgNames))
			  .forceAllSolutions();

			// AddSymbol is applied here, and it is paired with the RemoveSymbol call that this
			// method returns.
			env.lookupVariable(
				TyperSymbols.AddSymbol)
				.apply(
				  env
					.lookupVariable(TyperSymbols.SymbName)
					.crossCons(sexpressions::compounds.Compound.nil),
				  null, globals)
				.forceAllSolutions();

			((sexpressions.Sexp)env.defineVariable(
				   TyperSymbols.SubBodyVars,
				   env.lookupVariable(
					 TyperSymbols.FrameOf)
					 .apply(
					   env.lookupVariable(TyperSymbols.SymbolWord)
						  .crossCons(sexpressions::compounds.Compound.nil),
						 null, globals)))
				.forceAllSolutions();

			// Replaces ChangedStatements with Segment(CorrectAst(SegmentFirst(ChangedStatements),
			// SubBodyVars)). This has to run while the temporary NewVarDecls and SymbDeclsToIgnore
			// values are still in place.
			env.setVariable(
				TyperSymbols.ChangedStatements,
				env.lookupVariable(
				  TyperSymbols.Segment)
				  .apply(
					env.lookupVariable(
					  TyperSymbols.CorrectAst)
					 .apply(
					   env.lookupVariable(
						 TyperSymbols.SegmentFirst)
						.apply(
						  env.lookupVariable(TyperSymbols.ChangedStatements)
							.crossCons(sexpressions::compounds.Compound.nil),
						  null, globals)
						.crossCons(
						  env.lookupVariable(TyperSymbols.SubBodyVars)
							.crossCons(sexpressions::compounds.Compound.nil)),
						null, globals)
						.crossCons(sexpressions::compounds.Compound.nil),
					  null, globals))
					.forceAllSolutions();

			// Clears SymbDeclsToIgnore only after CorrectAst has run.
			env.setVariable(
				TyperSymbols.SymbDeclsToIgnore,
				env.lookupVariable(TyperSymbols.Segment).apply(sexpressions::compounds.Compound.nil,
					null, globals))
			  .forceAllSolutions();

			// Puts back the NewVarDecls value saved at the start.
			env.setVariable(
				TyperSymbols.NewVarDecls,
				env.lookupVariable(TyperSymbols.TmpNewVarDecls))
			  .forceAllSolutions();

			return
				env.lookupVariable(
				  TyperSymbols.RemoveSymbol)
				 .apply(
				   env.lookupVariable(TyperSymbols.SymbName)
				   .crossCons(sexpressions::compounds.Compound.nil),
				   null, globals);
		}
		/// <summary>
		/// Binds XAtom to the only element of a one-element list, in a fresh frame. For (e), XAtom
		/// = e. Both () and (e f) give the empty stream.
		/// </summary>
		public streams::Flowable MatchSingleElement(
		    sexpressions::compounds.Compound exp,
		    environments::Environment env,
		    evaluator::Globals globals)
		{
			environments::Frame initFrame = environments::PairFrame.nil;
			if (exp != sexpressions::compounds.Compound.nil && exp.cdr == sexpressions::compounds.Compound.nil)
			{
				initFrame = initFrame.addBinding(
				  new environments::Binding(TyperSymbols.XAtom, exp.car));
				return initFrame;
			}
			else
				return evaluator::streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Delegates directly to SolveQuery.
		/// </summary>
		public streams::Flowable EvaluateGoal(environments::Environment env, evaluator::Globals globals) => SolveQuery(env, globals);
		/// <summary>
		/// Dispatches on the first value of XAtom. It tries MatchPairs, then MatchSingleFunctor,
		/// then BindQueryFrame, and the first one that does not return the empty stream decides the
		/// branch. Only the head frame of that match is adjoined to env before the branch runs. If
		/// every matcher fails, the result is Globals.FALSE.
		/// </summary>
		public streams::Flowable SolveQuery(
		  environments::Environment env,
		  evaluator::Globals globals)
		{
			sexpressions::Sexp texpr = env.lookupVariable(TyperSymbols.XAtom).getHead();
			streams::Flowable nframe;
			environments::Frame init = environments::PairFrame.nil;
			if ((nframe = MatchPairs(texpr, init, env, globals)) != evaluator::streams.KStream.theEmptyStream)
			{
				// The adjoined frame makes the matched bindings, such as TAtom or AAtom, visible
				// to ExpandRuleBody through env.lookupVariable.
				env = env.adjoin((environments.Frame)nframe.getHead());
				return ExpandRuleBody(env, globals);

			}
			else if ((nframe = MatchSingleFunctor(texpr, init, env, globals)) != evaluator::streams.KStream.theEmptyStream)
			{
				env = env.adjoin((environments.Frame)nframe.getHead());
				return ApplyQueryResult(env, globals);

			}
			else if ((nframe = BindQueryFrame(texpr, environments::PairFrame.nil, env, globals)) != evaluator::streams.KStream.theEmptyStream)
			{
				env = env.adjoin((environments.Frame)nframe.getHead());
				// In this fallback branch, XAtom is rebound to the whole expression in the new
				// frame, and that value is returned unchanged.
				return env.lookupVariable(TyperSymbols.XAtom);
			}
			else
				return evaluator::Globals.FALSE;
		}
		public streams::Flowable BindQueryFrame(
		    sexpressions::Sexp expr,
		    environments::Frame cframe,
		    environments::Environment env,
		    evaluator::Globals globals)
		{
			cframe = cframe.addBinding(new environments::Binding(TyperSymbols.XAtom, expr));
			return cframe;
		}
		/// <summary>
		/// Puts ArgName in front of ArgNames using ConsSegment, then returns the value of XAtom.
		/// </summary>
		public streams::Flowable ApplyQueryResult(environments::Environment env, evaluator::Globals globals)
		{
			env.setVariable(
				TyperSymbols.ArgNames,
				env.lookupVariable(TyperSymbols.ConsSegment).apply(
					env.lookupVariable(TyperSymbols.ArgName).crossCons(
						env.lookupVariable(TyperSymbols.ArgNames).crossCons(sexpressions::compounds.Compound.nil)),
					null, globals))
			  .forceAllSolutions();
			return env.lookupVariable(TyperSymbols.XAtom);
		}
		/// <summary>
		/// Matches a form headed by ParamArrayArgMarker and passes its argument list to
		/// MatchSingleArgument.
		/// </summary>
		public streams::Flowable MatchSingleFunctor(
		    sexpressions::Sexp exp,
		    environments::Frame cframe,
		    environments::Environment env,
		    evaluator::Globals globals)
		{
			if ((exp = matcher::WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ParamArrayArgMarker)) != null)
				return MatchSingleArgument(
				  ((parser::sexpressions.compounds.Compound)exp).cdr,
				  cframe,
				  env,
				  globals);
			else
				return evaluator::streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Requires exactly one argument, and that argument must satisfy AMHelper.isType with
		/// TLang. On success it is bound to ArgName. Wrong arity or a failed type test gives the
		/// empty stream.
		/// </summary>
		public streams::Flowable MatchSingleArgument(
		    sexpressions::compounds.Compound exp,
		    environments::Frame cframe,
		    environments::Environment env,
		    evaluator::Globals globals)
		{
			if (exp != sexpressions::compounds.Compound.nil && exp.cdr == sexpressions::compounds.Compound.nil)
			{
				if (matcher::AMHelper.isType(TyperSymbols.TLang, exp.car, env, globals))
					cframe = cframe.addBinding(
					  new environments::Binding(TyperSymbols.ArgName, exp.car));

				else
					return evaluator::streams.KStream.theEmptyStream;
				return cframe;
			}
			else
				return evaluator::streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Records AAtom in front of ArgNames and sets SolvedArgType from ProveFirstGoal through
		/// two conditional steps. It then runs the IsProcessingSkeleton and IsEqual(TAtom,
		/// SolvedArgType) chains for their effects. Finally it advances SolvedArgs and returns the
		/// IsDefaultValue chain. The IsEqual step depends on SolvedArgType having been set just
		/// before it.
		/// </summary>
		public streams::Flowable ExpandRuleBody(environments::Environment env, evaluator::Globals globals)
		{
			env.setVariable(
				TyperSymbols.ArgNames,
				env.lookupVariable(TyperSymbols.ConsSegment).apply(
					env.lookupVariable(TyperSymbols.AAtom).crossCons(
						env.lookupVariable(TyperSymbols.ArgNames).crossCons(sexpressions::compounds.Compound.nil)),
					null, globals))
			  .forceAllSolutions();
			env.setVariable(
				   TyperSymbols.SolvedArgType,
				   ProveFirstGoal(env, globals)
					 .flatmap(
					   new ifinternalfunction(1042, 1041, this, env, globals))
					 .flatmap(
			   new ifinternalfunction(1044, 1043, this, env, globals)))
			  .forceAllSolutions();

			env.lookupVariable(TyperSymbols.IsProcessingSkeleton)
				.flatmap(
				  new ifinternalfunction(1058, 1057, this, env, globals))
				.flatmap(
				  new ifinternalfunction(1060, 1059, this, env, globals))
				.flatmap(
				  new ifinternalfunction(1062, 1061, this, env, globals))
				.forceAllSolutions();

			env.lookupVariable(TyperSymbols.IsEqual)
				.apply(
				  env.lookupVariable(TyperSymbols.TAtom).crossCons(
					env.lookupVariable(TyperSymbols.SolvedArgType).crossCons(sexpressions::compounds.Compound.nil)),
				  null, globals)

				.flatmap(
				  new ifinternalfunction(1072, 1071, this, env, globals))
				.flatmap(
				  new ifinternalfunction(1074, 1073, this, env, globals))
				.flatmap(
				  new ifinternalfunction(1076, 1075, this, env, globals))
				.forceAllSolutions();

			// Replaces SolvedArgs with SegmentRest of itself, dropping one element per processed
			// argument.
			env.setVariable(
				TyperSymbols.SolvedArgs,
				env.lookupVariable(TyperSymbols.SegmentRest)
					.apply(
					  env.lookupVariable(TyperSymbols.SolvedArgs).crossCons(sexpressions::compounds.Compound.nil),
					  null, globals))
			  .forceAllSolutions();
			return env.lookupVariable(TyperSymbols.IsDefaultValue).flatmap(
				  new ifinternalfunction(1078, 1077, this, env, globals));
		}

		/// <summary>
		/// Returns Globals.TRUE when the first value of TAtom matches the ArrayMarker functor form,
		/// and Globals.FALSE otherwise. The frame produced by the match is not kept.
		/// </summary>
		public streams::Flowable CheckHasSolution(
		  environments::Environment env,
		  evaluator::Globals globals)
		{
			sexpressions::Sexp exp2 = env.lookupVariable(TyperSymbols.TAtom).getHead();
			streams::Flowable nframe;
			environments::Frame init = environments::PairFrame.nil;
			if ((nframe = MatchSolutionFunctor(exp2, init, env, globals)) != evaluator::streams.KStream.theEmptyStream)
				return evaluator::Globals.TRUE;
			else
			{
				return evaluator::Globals.FALSE;
			}
		}
		/// <summary>
		/// Matches a form headed by ArrayMarker and passes its argument list to BindSingleArgument.
		/// </summary>
		public streams::Flowable MatchSolutionFunctor(
		  sexpressions::Sexp exp,
		  environments::Frame cframe,
		  environments::Environment env,
		  evaluator::Globals globals)
		{
			if ((exp = matcher::WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ArrayMarker)) != null)
				return BindSingleArgument(
				  ((parser::sexpressions.compounds.Compound)exp).cdr,
				  cframe,
				  env,
				  globals);
			else
				return evaluator::streams.KStream.theEmptyStream;
		}

	}
}
