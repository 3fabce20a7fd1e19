/*
 * Four relation clauses, picked by closure id, share state through environment variables. Clause 2
 * stores a two-element argument pair and sets m30740 TRUE, clause 1 clears it, clause 3 matches a
 * head plus the remaining segment under a guard on that flag and the stored pair, and clause 0
 * applies a stored relation to one argument and records success. Each clause builds a match frame,
 * evaluates a guard in the environment adjoined with it, then runs its body on the first frame or,
 * in stream mode, on every frame through call labels.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Efdmbsbujpo_Dpogmjdut_mtq
{
	using System;

	using Zenletia.Kablok.Runtime.parser;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.parser.sexpressions.shells;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.parser.scanner;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.exceptions;
	using Zenletia.Kablok.Runtime.utils;

	[Serializable]
	public class RelationClosure : ClosureAtom
	{
		/// <summary>
		/// Branches for the CheckVariableFlag guard: label 2209 yields FALSE, and label 2210
		/// applies z130743 to (m30650 m30742), two of the variables AssignPairState writes.
		/// </summary>
		public override Flowable ifmethod(int label,Environment env,Globals globals)
		{ Flowable k_return = null;
			switch ( label )
			{ case 2209: k_return = Globals.FALSE; break;
			case 2210: k_return = env.lookupVariable(Symbols4.z130743).apply(env.lookupVariable(Symbols4.m30650).crossCons(env.lookupVariable(Symbols4.m30742).crossCons((Compound)Compound.nil)),null,globals);
				break;
			}
				return k_return;
			
		}

		/// <summary>
		/// Succeeds only on a non-empty list: the head is bound to m30650, the flag guard filters
		/// the frame, and call label 3 then binds the tail. For (a b c), m30650 = a and z130631
		/// holds a segment over (b c); an empty list gives the empty stream.
		/// </summary>
		public Flowable MatchArguments(Compound exp,Environment env,Globals globals)
		{ Frame cframe = (Frame)PairFrame.nil;
			if(exp != Compound.nil)
				return ContinueWithSegment(BindHead(exp.car,cframe,env,globals),env,globals).flatmap(new GenericInternalFunction(this,3,exp.cdr,env,globals));
			else
				return KStream.theEmptyStream;
		}

		public Flowable BindSegment(Compound exp,Frame cframe,Environment env,Globals globals)
		{ return BindRestSegment(exp,exp,cframe,env,globals); }

		public Flowable BindRestSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		{ cframe = cframe.addBinding(new Binding(Symbols4.z130631,(Flowable)new SegmentAtom(exp,(Compound)Compound.nil)));
			return cframe;
		}

		/// <summary>
		/// The guard runs in env adjoined with the match frame. An empty result or a single FALSE
		/// fails, and a single other value returns the frame. A multi-value stream is filtered
		/// element by element through call label 2.
		/// </summary>
		public Flowable ContinueWithSegment(Flowable matchresult,Environment env,Globals globals)
		{ if( matchresult == KStream.theEmptyStream)
				return KStream.theEmptyStream;
			else
			{
			Flowable result = null;
			result = CheckVariableFlag(env.adjoin((Frame)matchresult),globals);
			if(result == KStream.theEmptyStream)
				result = KStream.theEmptyStream;
			else
			if(result.isSingletonStream())
				if(result != Globals.FALSE)
					result = matchresult;

				else { result = KStream.theEmptyStream; } 

			else result = result.flatmap(new GenericInternalFunction(this,2,matchresult));
				return result; }
		}

		/// <summary>
		/// Each value of m30740 is sent through ifinternalfunction to ifmethod label 2210 or 2209.
		/// </summary>
		public Flowable CheckVariableFlag(Environment env,Globals globals)
		{ return env.lookupVariable(Symbols4.m30740).flatmap(new ifinternalfunction(2210,2209,this,env,globals)); }

		public Flowable BindHead(Sexp exp,Frame cframe,Environment env,Globals globals)
		{ cframe = cframe.addBinding(new Binding(Symbols4.m30650,(Flowable)exp));
			return cframe;
		}

		/// <summary>
		/// Body of clause 3: clears m30740, copies the matched head into m30744 and sets z130741
		/// TRUE. Earlier assignments are forced, and only the last result is returned.
		/// </summary>
		public Flowable InitializeState(Environment env,Globals globals)
		{ env.setVariable(Symbols4.m30740,(Flowable)Globals.FALSE).forceAllSolutions();
			env.setVariable(Symbols4.m30744,(Flowable)env.lookupVariable(Symbols4.m30650)).forceAllSolutions();
			return env.setVariable(Symbols4.z130741,(Flowable)Globals.TRUE);
		}

		/// <summary>
		/// Takes exactly two arguments, binding z130749 and m30750. Any other length gives the
		/// empty stream, so apply falls through to its no-match step.
		/// </summary>
		public Flowable MatchPair(Compound exp,Environment env,Globals globals)
		{ Frame cframe = (Frame)PairFrame.nil;
			if(exp.Length() == (Int32)2)
			{ cframe = cframe.addBinding(new Binding(Symbols4.z130749,(Flowable)exp.car));
				exp =  exp.cdr;
				cframe = cframe.addBinding(new Binding(Symbols4.m30750,(Flowable)exp.car));
				exp =  exp.cdr;
				return cframe; }
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Body of clause 2: stores the pair into m30742 and z130743, which ifmethod label 2210
		/// reads. It then resets m30744 and z130741 and finally sets m30740 TRUE.
		/// </summary>
		public Flowable AssignPairState(Environment env,Globals globals)
		{ env.setVariable(Symbols4.m30742,(Flowable)env.lookupVariable(Symbols4.z130749)).forceAllSolutions();
			env.setVariable(Symbols4.z130743,(Flowable)env.lookupVariable(Symbols4.m30750)).forceAllSolutions();
			env.setVariable(Symbols4.m30744,(Flowable)ResourceStrings.z130637).forceAllSolutions();
			env.setVariable(Symbols4.z130741,(Flowable)Globals.FALSE).forceAllSolutions();
			return env.setVariable(Symbols4.m30740,(Flowable)Globals.TRUE);
		}

		public Flowable DisableFlag(Environment env,Globals globals)
		{ env.setVariable(Symbols4.m30740,(Flowable)Globals.FALSE).forceAllSolutions();
			return env.setVariable(Symbols4.z130741,(Flowable)Globals.FALSE);
		}

		/// <summary>
		/// Takes exactly one argument: (x) binds z130717 = x, while () or (x y) give the empty
		/// stream.
		/// </summary>
		public Flowable MatchSingleTerm(Compound exp,Environment env,Globals globals)
		{ Frame cframe = (Frame)PairFrame.nil;
			if((exp != Compound.nil)&&(exp.cdr == Compound.nil))
				return ContinueSingleTerm(BindFirstArgument(exp.car,cframe,env,globals),env,globals);
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Filters like ContinueWithSegment, but uses InvokeRelation as the guard and call label 0
		/// for streams.
		/// </summary>
		public Flowable ContinueSingleTerm(Flowable matchresult,Environment env,Globals globals)
		{ if( matchresult == KStream.theEmptyStream)
				return KStream.theEmptyStream;
			else
			{
			Flowable result = null;
			result = InvokeRelation(env.adjoin((Frame)matchresult),globals);
			if(result == KStream.theEmptyStream)
				result = KStream.theEmptyStream;
			else
			if(result.isSingletonStream())
				if(result != Globals.FALSE)
					result = matchresult;

				else { result = KStream.theEmptyStream; } 

			else result = result.flatmap(new GenericInternalFunction(this,0,matchresult));
				return result; }
		}

		/// <summary>
		/// Applies z130651 to (matched argument, current z130725).
		/// </summary>
		public Flowable InvokeRelation(Environment env,Globals globals)
		{ return env.lookupVariable(Symbols4.z130651).apply(env.lookupVariable(Symbols4.z130717).crossCons(env.lookupVariable(Symbols4.z130725).crossCons((Compound)Compound.nil)),null,globals); }

		public Flowable BindFirstArgument(Sexp exp,Frame cframe,Environment env,Globals globals)
		{ cframe = cframe.addBinding(new Binding(Symbols4.z130717,(Flowable)exp));
			return cframe;
		}

		public Flowable MarkSucceeded(Environment env,Globals globals)
		{ return env.setVariable(Symbols4.m30724,(Flowable)Globals.TRUE); }

		/// <summary>
		/// Continuations passed to flatmap: labels 0 and 2 keep the saved frame for non-FALSE
		/// values, and label 3 binds the segment from state (rest, env, globals). Labels 1 and 4
		/// adjoin arg's first frame to the captured env, through the shared static addjoinresult,
		/// and then run the body of clause 0 or clause 3.
		/// </summary>
		public override Flowable call(int label,object[] state,Sexp arg)
		{ Flowable k_return = null;
			switch ( label )
			{ case 0: if(arg != Globals.FALSE)
					k_return = (Flowable)state[0];

				else { return KStream.theEmptyStream; } 
				break;
			case 1: InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				k_return = MarkSucceeded(InternalFunction.addjoinresult,(Globals)state[0]);
				break;
			case 2: if(arg != Globals.FALSE)
					k_return = (Flowable)state[0];

				else
				{ return KStream.theEmptyStream; }
				break;
			case 3: k_return = BindSegment((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
			case 4: InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				k_return = InitializeState(InternalFunction.addjoinresult,(Globals)state[0]);
				break;
			}
				return k_return;
			
		}

	private int closureid = 0;

	public RelationClosure(int cid,Environment env,Globals globals)
		:base(env)
		{  closureid = cid; }

	/// <summary>
	/// When exp is Symbols4.m30656, the body is mapped over every matching frame. Otherwise only
	/// the first frame is used and the single result is returned. Clauses 1 and 2 use only the
	/// first frame.
	/// </summary>
	public override Flowable apply(Compound args,Flowable exp,Globals globals)
	{ Flowable k_return = null;
		Flowable result = null;
		switch ( ( closureid ) )
		{
		case 3: result = MatchArguments(args,env,globals);
			if(result != KStream.theEmptyStream)
				if(exp != Symbols4.m30656)
					k_return = InitializeState(env.adjoin((Frame)result.getHead()),globals);

				else { k_return = result.flatmap(new GenericInternalFunction(this,4,globals)); } 

			break;
		case 2: result = MatchPair(args,env,globals);
			if(result != KStream.theEmptyStream)
				k_return = AssignPairState(env.adjoin((Frame)result.getHead()),globals);

			break;
		// Clause 1 matches only an empty argument list, using an empty frame.
		case 1: if(args == Compound.nil)
			{ result = PairFrame.nil;
				k_return = DisableFlag(env.adjoin((Frame)result.getHead()),globals);
			}
				else { result = KStream.theEmptyStream; } 
			break;
		case 0:
				result = MatchSingleTerm(args,env,globals);
			if(result != KStream.theEmptyStream)
				if(exp != Symbols4.m30656)
					k_return = MarkSucceeded(env.adjoin((Frame)result.getHead()),globals);

				else { k_return = result.flatmap(new GenericInternalFunction(this,1,globals)); } 

			break;
		}
		// If nothing matched, stream mode returns the empty stream and a symbol exp is returned as
		// is. Any other exp throws OutOfTheLanguageException.
		if(result == KStream.theEmptyStream)
			if(exp == Symbols4.m30656)
				k_return = KStream.theEmptyStream;

			else
			if(exp is SymbolAtom)
				k_return = exp;

			else { throw new OutOfTheLanguageException(exp); } 

		return k_return;
	}
}
}
