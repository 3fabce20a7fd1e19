/*
 * Implements a closure whose apply entry point chooses one of four bodies by closureid: an
 * assignment typer, a setter for the module-name list, a project-scope binder and a primitives
 * loader. Each body first matches the argument list into a frame of bindings. It then adjoins that
 * frame to the captured environment and runs against it; when matching yields the empty stream,
 * apply returns the empty stream, echoes a symbol or throws. The assignment path matches a
 * left-arrow form into Id and X and probes the module scope. It may re-point
 * TyperLastEvaluatedType at a class form bound to Id, and finally adds Id paired with that type to
 * the module scope. Continuations come back through ifmethod and call, keyed by the integer labels
 * fixed at each flatmap site.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

#region generated code
namespace PHPTyper.Closures5
{
using Flowable = Zenletia.Kablok.Runtime.evaluator.streams.Flowable;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

[System.SerializableAttribute()]
public class FormatProcedure : ClosureAtom
{
	// ---------------- Invoke -----------------------
	
	public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable 
		ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		// Receives the labels handed to the two ifinternalfunction instances in TypeAssignment: 43
		// and 45 give TRUE, 44 gives FALSE and 46 runs EvalClassBranch. Any other label leaves
		// result null.
		Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
		switch (label)
		{
	    case 45:
		{
			result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
  			break;
  		}
	    // Label 46 is the only one with side effects: it saves the last evaluated type and may
	    // replace it with a class form bound to Id.
	    case 46:
		{
			result = EvalClassBranch(env, globals);
  			break;
  		}
	    case 43:
		{
			result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
  			break;
  		}
	    case 44:
		{
			result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
  			break;
  		}
  		}
  		return result;
	}
	
	// ---------------- argument matching -----------------------

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable 
		MatchAssignmentArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		// Starts from the empty frame; the segment matcher always adds the single Args binding, so
		// this match cannot fail, even on an empty argument list.
		Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		return MatchAssignmentSegment(exp, exp, cframe, env, globals);
	}

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable 
		MatchAssignmentSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		// Binds Args to a segment over the whole list, e.g. arguments p q give Args the segment p
		// q.
		cframe = cframe.addBinding(
			new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
				TyperSymbols.ArgsSymbol,
				new SegmentAtom(
					exp,
					(Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
				)
			)
		);
		
		// The frame itself is the match result; apply takes its head to get the frame it adjoins.
		return cframe;
	}

	// ---------------- Invoke-1 -----------------------
	
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable 
		InvokeAssignment(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		// Reached directly from apply, or through call label 2 when apply was given the
		// CallXOperator marker.
		return EvalAssignment(env, globals);
	}
	

	// ---------------- procedure-body execs -----------------------
	
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalAssignment(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		// Applies the SegmentFirst function from the environment to a one-element list holding the
		// Args segment and keeps the head of the result, the expression the rest of this method
		// matches against.
		Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp = 
			env.lookupVariable(TyperSymbols.SegmentFirst)
			.apply(
				env.lookupVariable(
					TyperSymbols.ArgsSymbol
				).crossCons(
					Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
				), 
				null, 
				globals
			).getHead();
		Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp1 = null;
		Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		// Only a LeftArrow form with exactly two arguments matches; its frame supplies Id and X,
		// which TypeAssignment reads after the adjoin.
		if(( exp1 = MatchLeftArrow( exp, cframe, env, globals ) ) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
		{
			env = env.adjoin( (Zenletia.Kablok.Runtime.evaluator.environments.Frame) exp1.getHead() );

			return TypeAssignment( env, globals );
		}
		else
		{
			// No match: the result is the empty list, not the empty stream, so apply returns it as
			// an ordinary value.
			exp1 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			
			return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
		}
	}

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TypeAssignment(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		// Builds the two-element list LocalSymbol FreeP, runs it against the current module scope
		// and applies the result to a one-element list holding Id. The two flatmaps route the
		// solutions through ifmethod, first with labels 44/43 (FALSE or TRUE) and then 46/45
		// (EvalClassBranch or TRUE). forceAllSolutions runs the whole chain now for its side
		// effects, and its value is dropped.
		MUtils.theexecuting(
				new Compound(
					TyperSymbols.LocalSymbol,
					new Compound(
						TyperSymbols.FreeP,
						(Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
					)
				),
				env.lookupVariable(TyperSymbols.TyperCurrentModuleScope)
			)
			.apply(
				env.lookupVariable(TyperSymbols.IdSymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
				null,
				globals
			)
			.flatmap((InternalFunction)new ifinternalfunction(44, 43, this, env, globals))
			.flatmap((InternalFunction)new ifinternalfunction(46, 45, this, env, globals))
			.forceAllSolutions();

		// Must come after the chain above, because EvalClassBranch can reassign
		// TyperLastEvaluatedType and this lookup has to see the new value. LeftArrow is applied to
		// the list Id, type to build the pair, which AddBinding on the module scope receives as
		// its single argument; the result of AddBinding is returned.
		return MUtils.the_sexecuting(TyperSymbols.AddBinding, env.lookupVariable(TyperSymbols.TyperCurrentModuleScope))
			.apply(
				env.lookupVariable(TyperSymbols.LeftArrow)
					.apply(
						env.lookupVariable(TyperSymbols.IdSymbol).crossCons(
							env.lookupVariable(TyperSymbols.TyperLastEvaluatedType).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
						),
						null,
						globals
					)
					.crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
				null,
				globals
			);
	}

	/// <summary>
	/// Saves the current TyperLastEvaluatedType as PrevEvaluatedType before EvalBoundClass may
	/// overwrite it, so the no-class branch can restore it; the define is forced so it takes effect
	/// before that call.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalClassBranch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) env.defineVariable(
			TyperSymbols.PrevEvaluatedType,
			env.lookupVariable(TyperSymbols.TyperLastEvaluatedType)
		)).forceAllSolutions();

		return EvalBoundClass(env, globals);
	}

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalBoundClass(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		// Runs the list LocalSymbol BoundTo against the module scope on a one-element list holding
		// Id and keeps the head, the value Id is bound to.
		Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp = 
			MUtils.theexecuting(
				new Compound(
					TyperSymbols.LocalSymbol,
					new Compound(
						TyperSymbols.BoundTo,
						(Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
					)
				),
				env.lookupVariable(TyperSymbols.TyperCurrentModuleScope)
			)
			.apply(
				env.lookupVariable(TyperSymbols.IdSymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
				null,
				globals
			).getHead();
		Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp1 = null;
		Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		// Matches when that value carries the ClassKeyword functor; the frame then holds S, the
		// argument tail, and PrevClass, the whole value.
		if(( exp1 = MatchClassDeclaration( exp, cframe, env, globals ) ) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
		{
			env = env.adjoin( (Zenletia.Kablok.Runtime.evaluator.environments.Frame) exp1.getHead() );

			return UpdateClassVbtable( env, globals );
		}
		else
		{
			// On no match the frame is PairFrame.nil, whose head is adjoined;
			// TyperLastEvaluatedType is then set back to the value EvalClassBranch saved.
			exp1 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			env = env.adjoin( (Zenletia.Kablok.Runtime.evaluator.environments.Frame) exp1.getHead() );

			return env.setVariable( TyperSymbols.TyperLastEvaluatedType, env.lookupVariable(TyperSymbols.PrevEvaluatedType) );
		}
	}

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable UpdateClassVbtable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		// Passes the Vbtable of the last evaluated type, obtained through the_sexecuting, as the
		// single argument of SetVbtable on PrevClass. It is forced here so the class is updated
		// before the next line makes it the last evaluated type.
		MUtils.the_sexecuting(TyperSymbols.SetVbtable, env.lookupVariable(TyperSymbols.PrevClass))
			.apply(
				MUtils.the_sexecuting(TyperSymbols.Vbtable, env.lookupVariable(TyperSymbols.TyperLastEvaluatedType))
					.crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
				null,
				globals
			).forceAllSolutions();

		// The class form itself becomes TyperLastEvaluatedType, which TypeAssignment then pairs
		// with Id.
		return env.setVariable( TyperSymbols.TyperLastEvaluatedType, env.lookupVariable(TyperSymbols.PrevClass) );
	}

	// ---------------- internal function evals -----------------------

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchClassDeclaration(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		// Runs the keyword match first; each of its frames then goes to call label 1, which adds
		// PrevClass. callState keeps exp, env and globals in the order call reads them back as
		// state[0], state[1] and state[2].
		Zenletia.Kablok.Runtime.evaluator.streams.Flowable f1 = null;
		f1 = MatchClassKeyword(exp, cframe, env, globals);
		Zenletia.Kablok.Runtime.evaluator.streams.Flowable matches = f1;
		FormatProcedure target = this;
		int callLabel = 1;
		object[] callState = new object[3];
		callState[0] = exp;
		callState[1] = env;
		callState[2] = globals;

		return matches.flatmap((InternalFunction)new GenericInternalFunction(target, callLabel, callState));
	}

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable 
		BindPrevClass(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		// exp is the whole matched value saved in callState, not the argument tail, so PrevClass
		// holds the complete class form.
		cframe = cframe.addBinding(
					new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
						TyperSymbols.PrevClass,
						exp
					)
				);

		return cframe;
	}

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable 
		MatchClassKeyword(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		// wfeFunctorCheckExpression gives null when exp lacks the ClassKeyword functor; otherwise
		// the cdr of its result, the arguments, goes to the segment match. The reassignment
		// changes only this parameter, not the caller's exp.
		if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ClassKeyword)) != null)
			return MatchClassArguments(((Compound)exp).cdr, cframe, env, globals);

		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable 
		MatchClassArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		return MatchClassSegment(exp, exp, cframe, env, globals);
	}

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable 
		MatchClassSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		// Binds S to a segment over all class arguments, so any count, zero included, matches.
		cframe = cframe.addBinding(
			new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
				TyperSymbols.SSymbol,
				new SegmentAtom(
					exp,
					(Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
				)
			)
		);
		
		return cframe;
	}

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable 
		MatchLeftArrow(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		// The same functor test as MatchClassKeyword, here for LeftArrow.
		if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.LeftArrow)) != null)
			return MatchLeftArrowArguments(((Compound)exp).cdr, cframe, env, globals);

		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable 
		MatchLeftArrowArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		// Exactly two arguments: for a tail p q, Id becomes p and X becomes q; any other length
		// gives the empty stream.
		if(exp.Length() == 2)
		{
			cframe = cframe.addBinding(
					new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
						TyperSymbols.IdSymbol,
						exp.car
					)
				);
		
			// Steps past the first argument so the next car read is the second one.
			exp = exp.cdr;

			cframe = cframe.addBinding(
					new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
						TyperSymbols.XSymbol,
						exp.car
					)
				);

			exp = exp.cdr;

			return cframe;
		}
		
		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable 
		MatchValArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		// Matches exactly one argument: nil fails the first test, and a list of two or more fails
		// the cdr test. For a one-element list v, Val is bound to v.
		if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
		{
			cframe = cframe.addBinding(
					new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
						TyperSymbols.ValSymbol,
						exp.car
					)
				);

			return cframe;
		}

		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SetModuleNames(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		// Stores Val as the new ListModuleNames and returns what setVariable returns.
		return env.setVariable( TyperSymbols.ListModuleNames, env.lookupVariable(TyperSymbols.ValSymbol) );
	}

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable 
		MatchBindingArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		// The same two-argument shape as MatchLeftArrowArguments: the first becomes Moddefkey and
		// the second BindingSymbol. AddProjectBinding reads only BindingSymbol.
		if(exp.Length() == 2)
		{
			cframe = cframe.addBinding(
					new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
						TyperSymbols.Moddefkey,
						exp.car
					)
				);

			exp = exp.cdr;

			cframe = cframe.addBinding(
					new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
						TyperSymbols.BindingSymbol,
						exp.car
					)
				);

			exp = exp.cdr;

			return cframe;
		}

		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable 
		AddProjectBinding(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		// Hands the matched binding, as the single argument, to AddBinding on the project scope.
		return MUtils.the_sexecuting(TyperSymbols.AddBinding, env.lookupVariable( TyperSymbols.TyperProjectScope ) )
			.apply(
				env.lookupVariable(
					TyperSymbols.BindingSymbol
				).crossCons(
					Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
				),
				null,
				globals
			);
	}

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable 
		MatchLoadSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		// The same whole-list segment as MatchAssignmentSegment, so a load call matches any
		// argument list.
		cframe = cframe.addBinding(
			new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
				TyperSymbols.ArgsSymbol,
				new SegmentAtom(
					exp,
					(Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
				)
			)
		);
		
		return cframe;
	}

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable 
		LoadPrimitives(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		// Calls LoadTable on Primitives with the Args segment joined onto nil through crossAppend,
		// where the other bodies wrap a value with crossCons.
		return MUtils.the_sexecuting(TyperSymbols.LoadTable, env.lookupVariable( TyperSymbols.Primitives ) )
			.apply(
				env.lookupVariable(
					TyperSymbols.ArgsSymbol
				).crossAppend(
					(Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
				), 
				null, 
				globals
			);
	}

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable 
		MatchLoadArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		return MatchLoadSegment(exp, exp, cframe, env, globals);
	}

	// ---------------- Call -----------------------
	public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable 
		call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
	{
		// Continuations resumed by GenericInternalFunction. Labels 0 and 2 finish a deferred
		// LoadPrimitives or InvokeAssignment, and label 1 extends a class-keyword frame with
		// PrevClass.
		Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
		switch (label)
		{
	    case 0:
		{
			// env is the environment this closure captured. The adjoined environment passes
			// through the shared static InternalFunction.addjoinresult and is read on the next
			// line, so nothing may run between the write and the read.
			Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(
				(Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead()
			);

			result = LoadPrimitives( Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
  			break;
  		}
	    case 1:
		{
			// Here arg is cast straight to a Frame instead of taking its head as labels 0 and 2
			// do. state holds exp, env and globals as stored by MatchClassDeclaration.
			result = BindPrevClass( (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1], (Zenletia.Kablok.Runtime.evaluator.Globals) state[2]);
  			break;
  		}
	    case 2:
		{
			Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(
				(Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead()
			);

			// state[0] is the globals stored by apply for closureid 3.
			result = InvokeAssignment( Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
 			break;
  		}
		}
		return result;
	}

	// ---------------- Apply -----------------------

	private int closureid = 0;

	/// <summary>
	/// closureid selects the body that apply runs; env goes to the base closure, and apply and call
	/// read it from there as env.
	/// </summary>
	public FormatProcedure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		: base(env)
	{
		closureid = cid;
	}

	public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable 
		apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		// Each case matches args; on success it adjoins the head of the match to the captured env
		// and runs that case's body.
		Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
		Zenletia.Kablok.Runtime.evaluator.streams.Flowable bindings = null;
		object[] callState;
		switch (closureid)
		{
	    case 3:
		{
			bindings = MatchAssignmentArguments(args, env, globals);
			if (bindings != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			{
				// With the CallXOperator marker in exp, the body runs through flatmap over the
				// bindings and call label 2. Otherwise it runs at once on the head frame.
				if (exp != TyperSymbols.CallXOperator)
				{
					result = InvokeAssignment(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) bindings.getHead()), globals);
				}
				else
				{
					callState = new object[1];
					callState[0] = globals;
					result = bindings.flatmap((InternalFunction)new GenericInternalFunction(this, 2, callState));
				}
			}
  			break;
  		}
	    case 2:
		{
			// closureid 2: one argument, stored as the module-name list.
			bindings = MatchValArgument(args, env, globals);
			if (bindings != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				result = SetModuleNames(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) bindings.getHead()), globals);
  			break;
  		}
	    case 1:
		{
			// closureid 1: two arguments, the second added to the project scope.
			bindings = MatchBindingArguments(args, env, globals);
			if (bindings != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				result = AddProjectBinding(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) bindings.getHead()), globals);
  			break;
  		}
	    case 0:
		{
			// closureid 0: any argument list, loaded into the primitives table; under
			// CallXOperator it is deferred through call label 0, as in case 3.
			bindings = MatchLoadArguments(args, env, globals);
			if (bindings != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			{
				if (exp != TyperSymbols.CallXOperator)
				{
					result = LoadPrimitives(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) bindings.getHead()), globals);
				}
				else
				{
					callState = new object[1];
					callState[0] = globals;
					result = bindings.flatmap((InternalFunction)new GenericInternalFunction(this, 0, callState));
				}
			}
  			break;
  		}
		}

		// Reached only when the argument match fails, which happens only for closureid 1 and 2,
		// since MatchAssignmentArguments and MatchLoadArguments always return a frame. Under
		// CallXOperator the empty stream is returned, so the caller sees no solution. A symbol in
		// exp is returned as is, and any other exp raises OutOfTheLanguageException.
		if (bindings == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
		{
			if (exp == TyperSymbols.CallXOperator)
				result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			else if (exp is SymbolAtom)
				result = exp;
			else
				throw new OutOfTheLanguageException(exp);
		}
		return result;
	}
	
};

	
};
#endregion
