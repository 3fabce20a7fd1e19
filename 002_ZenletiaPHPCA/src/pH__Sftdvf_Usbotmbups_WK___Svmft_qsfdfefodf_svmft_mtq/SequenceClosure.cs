/*
 * Rewrites a list argument around an element that is a well-formed expression headed by
 * Symbols3.m23480, then passes the rebuilt list to a join function. A scan walks the list left to
 * right and produces, for each hit, a frame binding four things: the segment before the hit, the
 * head, the head's remaining items and the tail after the hit. Later hits are reached lazily
 * through a promise interleaved with the earlier frames. closureid picks one of four pipelines
 * that differ only in their join function and in the three continuation labels that call
 * dispatches back into. Result builders adjoin a frame onto the closure environment, where both
 * the frame's bindings and the functions that combine them are looked up.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.exceptions;
	using Zenletia.Kablok.Runtime.utils;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.matcher;
	
	/// <summary>
	/// A closure over an environment whose behaviour is fixed at construction by closureid;
	/// everything else it needs comes from apply's arguments or from call, through the stream
	/// callbacks it creates.
	/// </summary>
	[System.Serializable]
	public class SequenceClosure : ClosureAtom
	{
		/// <summary>
		/// Selects the pipeline apply runs: 3 uses the unsuffixed methods, while 2, 1 and 0 use the
		/// Level2, Level1 and Level0 methods. Any other value matches no branch, so apply returns
		/// null without trying a match.
		/// </summary>
		int closureid = 0;
	
		/// <summary>
		/// The environment goes to the base closure and is the one every result frame is later
		/// adjoined to; globals is not kept.
		/// </summary>
		public SequenceClosure(int cid,Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}
	
		/// <summary>
		/// Matches args with the pipeline chosen by closureid. exp picks the mode: TerminatorKey
		/// asks for every result as a stream, and any other value asks for the result of the first
		/// match only. When nothing matches and exp is a symbol, exp itself is returned.
		/// </summary>
		public override Flowable apply(/*Compound args*/Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,/*ApplyExp*/Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,Globals globals)
		{
			Flowable back = null;
			Flowable tcall = null;
		    // The four blocks differ only in their Begin/BuildResult pair and their flatmap label;
		    // because closureid is fixed, at most one of them runs, and tcall stays null when none
		    // does.
		    if(closureid==3){
				tcall = BeginSegments(args,  env,  globals);
				if (tcall!=KStream.theEmptyStream) {
					if (exp!=Symbols3.TerminatorKey) {
						// Only the first frame of the match stream is adjoined and built, so later
						// matches are never forced.
						back = BuildResult((/*env*/Zenletia.Kablok.Runtime.evaluator.environments.Environment) env.adjoin(((/*envf*/Zenletia.Kablok.Runtime.evaluator.environments.Frame) tcall.getHead())),  globals);
					}
					else
					{
							// Every match frame is built lazily: label 11 sends each one to call,
							// which adjoins it and runs BuildResult. The labels here and in the
							// other blocks must stay paired with the cases in call.
							back = tcall.flatmap(new GenericInternalFunction(this,11,new object[] {globals}));
					}
				}
				
			}		    if(closureid==2){
				// Same as the block above, with the Level2 methods; label 8 leads to
				// BuildResultLevel2 in call.
				tcall = BeginSegmentsLevel2(args,  env,  globals);
				if (tcall!=KStream.theEmptyStream) {
					if (exp!=Symbols3.TerminatorKey) {
						back = BuildResultLevel2((/*env*/Zenletia.Kablok.Runtime.evaluator.environments.Environment) env.adjoin(((/*envf*/Zenletia.Kablok.Runtime.evaluator.environments.Frame) tcall.getHead())),  globals);
					}
					else
					{
							back = tcall.flatmap(new GenericInternalFunction(this,8,new object[] {globals}));
					}
				}
				
			}		    if(closureid==1){
				// Same again with the Level1 methods; label 5 leads to BuildResultLevel1.
				tcall = BeginSegmentsLevel1(args,  env,  globals);
				if (tcall!=KStream.theEmptyStream) {
					if (exp!=Symbols3.TerminatorKey) {
						back = BuildResultLevel1((/*env*/Zenletia.Kablok.Runtime.evaluator.environments.Environment) env.adjoin(((/*envf*/Zenletia.Kablok.Runtime.evaluator.environments.Frame) tcall.getHead())),  globals);
					}
					else
					{
							back = tcall.flatmap(new GenericInternalFunction(this,5,new object[] {globals}));
					}
				}
				
			}		    if(closureid==0){
				// Same again with the Level0 methods; label 2 leads to BuildResultLevel0.
				tcall = BeginSegmentsLevel0(args,  env,  globals);
				if (tcall!=KStream.theEmptyStream) {
					if (exp!=Symbols3.TerminatorKey) {
						back = BuildResultLevel0((/*env*/Zenletia.Kablok.Runtime.evaluator.environments.Environment) env.adjoin(((/*envf*/Zenletia.Kablok.Runtime.evaluator.environments.Frame) tcall.getHead())),  globals);
					}
					else
					{
							back = tcall.flatmap(new GenericInternalFunction(this,2,new object[] {globals}));
					}
				}
				
			}		    
		    // No position matched; a null tcall from an unknown closureid does not enter here.
		    if (tcall==KStream.theEmptyStream) {
	
				// When every result was requested, no match means an empty stream of results.
				if (exp==Symbols3.TerminatorKey) {
					back = KStream.theEmptyStream;
				}
				else if (exp is SymbolAtom) {
					back = exp;
				}
				else
					throw new OutOfTheLanguageException(exp);
			}
	
			return back;
		}
		
		
		/// <summary>
		/// Continuation entry point for the GenericInternalFunction and GenericPromise objects
		/// created here; label fixes both the method to run and the layout of state. Labels come in
		/// threes per pipeline: 0-2 for Level0, 3-5 for Level1, 6-8 for Level2 and 9-11 for the
		/// unsuffixed one. The first binds the tail after a match, the second resumes the scan one
		/// element later and the third builds a final result. An unknown label returns null.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable back = null;
			switch(label)
			{
			// state is the remaining list after the matched element, env and globals, as stored by
			// ExpandRestLevel0; arg is a frame produced for the matched element.
			case 0: /*tcall_0*/
				return BindRestSegmentLevel0((Compound)state[0],  (Frame)arg,  (Environment)state[1],  (Globals)state[2]);
			// state is the list at the hit, the start of the whole list, the frame before the
			// segment binding, env and globals; resuming at the cdr continues the scan past the
			// hit.
			case 1: /*tcall_1*/
				return ExpandSegmentsLevel0(((Compound)state[0]).cdr,  (/*iseg*/Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1],  (/*cframe*/Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[2],  (/*env*/Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[3],  (/*globals*/Zenletia.Kablok.Runtime.evaluator.Globals) state[4]);
			case 2: /*tcall_2*/
				// InternalFunction.addjoinresult is static, so the adjoined environment is stored
				// there and read straight back. The frame is adjoined to this closure's env field,
				// not to anything held in state.
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead())
				;
				return BuildResultLevel0(InternalFunction.addjoinresult,  (Globals)state[0]);
			case 3: /*tcall_3*/
				return BindRestSegmentLevel1((Compound)state[0],  (Frame)arg,  (/*env*/Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1],  (/*globals*/Zenletia.Kablok.Runtime.evaluator.Globals) state[2]);
			case 4: /*tcall_4*/
				return ExpandSegmentsLevel1(((Compound)state[0]).cdr,  (/*iseg*/Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1],  (/*cframe*/Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[2],  (/*env*/Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[3],  (/*globals*/Zenletia.Kablok.Runtime.evaluator.Globals) state[4]);
			case 5: /*tcall_5*/
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead())
				;
				return BuildResultLevel1(InternalFunction.addjoinresult,  (Globals)state[0]);
			case 6: /*tcall_6*/
				return BindRestSegmentLevel2((Compound)state[0],  (Frame)arg,  (/*env*/Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1],  (/*globals*/Zenletia.Kablok.Runtime.evaluator.Globals) state[2]);
			case 7: /*tcall_7*/
				return ExpandSegmentsLevel2(((Compound)state[0]).cdr,  (/*iseg*/Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1],  (/*cframe*/Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[2],  (/*env*/Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[3],  (/*globals*/Zenletia.Kablok.Runtime.evaluator.Globals) state[4]);
			case 8: /*tcall_8*/
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead())
				;
				return BuildResultLevel2(InternalFunction.addjoinresult,  (Globals)state[0]);
			case 9: /*tcall_9*/
				return BindRestSegment((Compound)state[0],  (Frame)arg,  (/*env*/Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1],  (/*globals*/Zenletia.Kablok.Runtime.evaluator.Globals) state[2]);
			case 10: /*tcall_10*/
				return ExpandSegments(((Compound)state[0]).cdr,  (/*iseg*/Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1],  (/*cframe*/Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[2],  (/*env*/Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[3],  (/*globals*/Zenletia.Kablok.Runtime.evaluator.Globals) state[4]);
			case 11: /*tcall_11*/
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead())
				;
				return BuildResult(InternalFunction.addjoinresult,  (Globals)state[0]);
			}
			return back;
		}
		
		/// <summary>
		/// Starts a scan with an empty frame; the whole list is both the segment start and the
		/// first position tried.
		/// </summary>
		public Flowable BeginSegments(Compound exp,
			Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			return ExpandSegments(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// segment is bound as SegmentKey before the loop, and setEnd moves its end along after
		/// each step, so the bound segment follows the scan. At the first position where ExpandRest
		/// yields anything, those frames are returned interleaved with a label 10 promise that
		/// resumes at the next element. For (a b X c) where only X matches, a and b fail; the hit
		/// yields a frame with SegmentKey from (a b X c) to (X c) and TailSegmentKey from (c) to
		/// the end, and the promise later scans (c).
		/// </summary>
		public Flowable ExpandSegments(Compound exp, Compound iseg,
			Frame cframe, Environment env, Globals globals) {
			// envf is the frame before SegmentKey is added; the promise passes it on, so the
			// resumed scan binds a fresh segment that still starts at iseg.
			Frame envf = cframe;
			Flowable tcall = null;
			SegmentAtom segment = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey,
				(Flowable) segment));
			for (; exp != Compound.nil; exp = exp.cdr,
					segment.setEnd(exp)) {
				if ((tcall = ExpandRest(exp, cframe, env, globals)) != KStream
						.theEmptyStream) {
					return tcall.interleave(new
							GenericPromise(this,10,new object[] {exp,iseg,envf,env,globals}));
				}
			}
			// Reached only after every position failed; exp is nil here, so this returns the empty
			// stream.
			return ExpandRest(exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Tries the element at exp, and each frame it yields goes through label 9 to
		/// BindRestSegment along with the list after that element. An empty list yields the empty
		/// stream.
		/// </summary>
		public Flowable ExpandRest(Compound exp, Frame cframe,
			Environment env, Globals globals) {
			if (exp != Compound.nil) {
				Flowable tcall = ExpandExpression(exp.car, cframe, env, globals);
				return tcall.flatmap(new GenericInternalFunction(this,9,new object[] {exp.cdr,env,globals}));
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable BindRestSegment(Compound exp, Frame cframe,
			Environment env, Globals globals) {
			return AddEmptySegmentBinding(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Binds TailSegmentKey to the items from exp to the end of the list and returns the frame
		/// itself as the result; an empty tail still gets a binding.
		/// </summary>
		public Flowable AddEmptySegmentBinding(Compound exp, Compound iseg,
			Frame cframe, Environment env, Globals globals) {
			cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, (Flowable) new
					SegmentAtom(exp, (Compound) Compound.nil)));
			return cframe;
		}
		
		/// <summary>
		/// The element is considered only when wfeCheckExpression returns non-null. Its result, not
		/// the original element, is cast to Compound and matched.
		/// </summary>
		public Flowable ExpandExpression(Sexp exp, Frame cframe,
			Environment env, Globals globals) {
			if ((exp = WfeHelper.wfeCheckExpression(exp)) != null) {
				return ExpandMatched((Compound) exp, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Matches only a non-empty list whose first item is Symbols3.m23480, either directly or as
		/// the expression inside a typed expression; that first item is bound as HeadKey as it
		/// stands. Anything else yields the empty stream, so the scan moves on.
		/// </summary>
		public Flowable ExpandMatched(Compound exp, Frame cframe,
			Environment env, Globals globals) {
			if (exp != Compound.nil) {
				if (exp.car.equalp(Symbols3.m23480) || (exp.car.typedExpressionp() &&
					exp.car.getExpression().equalp(Symbols3.m23480))) {
					cframe = cframe.addBinding(new Binding(Symbols3.HeadKey,
							(Flowable) exp.car));
					exp = exp.cdr;
				}
				else return KStream.theEmptyStream;
			}
			else return KStream.theEmptyStream;
	
			// exp now points past the head, so for a matched list (m x y), RestSegmentKey spans
			// from (x y) to the end.
			return AddRemainderBinding(exp, exp, cframe, env, globals);
		}
		
		public Flowable AddRemainderBinding(Compound exp, Compound iseg,
			Frame cframe, Environment env, Globals globals) {
			cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, (Flowable) new
					SegmentAtom(exp, (Compound) Compound.nil)));
			return cframe;
		}
		
		/// <summary>
		/// Needs a fully matched frame adjoined to env, so that SegmentKey, HeadKey, RestSegmentKey
		/// and TailSegmentKey all resolve; the two functions come from the surrounding environment.
		/// HeadKey's value is applied to the remaining items, that result is consed onto nil and
		/// given to ConcatFunction, and ConcatFunction's result is consed onto the tail items. The
		/// segment is then crossAppended in front, and SequenceJoinFunction receives the whole
		/// list. With segment (a b), head h, rest (x y) and tail (c), the join gets a, b, then
		/// ConcatFunction's result for h applied to (x y), then c.
		/// </summary>
		public Flowable BuildResult(Environment env,
			Globals globals) {
			return env.lookupVariable(Symbols3.SequenceJoinFunction).
					apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.
					lookupVariable(Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.
					HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).
					crossAppend(((Flowable) Compound.nil)), ((Flowable) null), globals).
					crossCons(((Flowable) Compound.nil)), ((Flowable) null), globals).
					crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(((Flowable)
					Compound.nil)))), ((Flowable) null), globals);
		}
		
		/// <summary>
		/// Level2 pipeline: the same scan and bindings as the unsuffixed methods, with labels 6, 7
		/// and 8 and Symbols3.m23468 as the join function.
		/// </summary>
		public Flowable BeginSegmentsLevel2(Compound exp,
			Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			return ExpandSegmentsLevel2(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Same scan as ExpandSegments; the promise resumes through label 7 with the pre-segment
		/// frame.
		/// </summary>
		public Flowable ExpandSegmentsLevel2(Compound exp, Compound iseg,
			Frame cframe, Environment env, Globals globals) {
			Frame envf = cframe;
			Flowable tcall = null;
			SegmentAtom segment = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey,
				(Flowable) segment));
			for (; exp != Compound.nil; exp = exp.cdr,
					segment.setEnd(exp)) {
				if ((tcall = ExpandRestLevel2(exp, cframe, env, globals)) != KStream
						.theEmptyStream) {
					return tcall.interleave(new
							GenericPromise(this,7,new object[] {exp,iseg,envf,env,globals}));
				}
			}
			return ExpandRestLevel2(exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Each frame goes to BindRestSegmentLevel2 through label 6; an empty list ends the scan.
		/// </summary>
		public Flowable ExpandRestLevel2(Compound exp, Frame cframe,
			Environment env, Globals globals) {
			if (exp != Compound.nil) {
				Flowable tcall = ExpandExpressionLevel2(exp.car, cframe, env, globals);
				return tcall.flatmap(new GenericInternalFunction(this,6,new object[] {exp.cdr,env,globals}));
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable BindRestSegmentLevel2(Compound exp, Frame cframe,
			Environment env, Globals globals) {
			return AddEmptySegmentBindingLevel2(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Binds the tail after the match, as AddEmptySegmentBinding does.
		/// </summary>
		public Flowable AddEmptySegmentBindingLevel2(Compound exp, Compound iseg,
			Frame cframe, Environment env, Globals globals) {
			cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, (Flowable) new
					SegmentAtom(exp, (Compound) Compound.nil)));
			return cframe;
		}
		
		public Flowable ExpandExpressionLevel2(Sexp exp, Frame cframe,
			Environment env, Globals globals) {
			if ((exp = WfeHelper.wfeCheckExpression(exp)) != null) {
				return ExpandMatchedLevel2((Compound) exp, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Same head test against Symbols3.m23480 as ExpandMatched.
		/// </summary>
		public Flowable ExpandMatchedLevel2(Compound exp, Frame cframe,
			Environment env, Globals globals) {
			if (exp != Compound.nil) {
				if (exp.car.equalp(Symbols3.m23480) || (exp.car.typedExpressionp() &&
					exp.car.getExpression().equalp(Symbols3.m23480))) {
					cframe = cframe.addBinding(new Binding(Symbols3.HeadKey,
							(Flowable) exp.car));
					exp = exp.cdr;
				}
				else return KStream.theEmptyStream;
			}
			else return KStream.theEmptyStream;
	
			return AddRemainderBindingLevel2(exp, exp, cframe, env, globals);
		}
		
		public Flowable AddRemainderBindingLevel2(Compound exp, Compound iseg,
			Frame cframe, Environment env, Globals globals) {
			cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, (Flowable) new
					SegmentAtom(exp, (Compound) Compound.nil)));
			return cframe;
		}
		
		/// <summary>
		/// Same construction as BuildResult, joined by Symbols3.m23468.
		/// </summary>
		public Flowable BuildResultLevel2(Environment env,
			Globals globals) {
			return env.lookupVariable(Symbols3.m23468).
					apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.
					lookupVariable(Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.
					HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).
					crossAppend(((Flowable) Compound.nil)), ((Flowable) null), globals).
					crossCons(((Flowable) Compound.nil)), ((Flowable) null), globals).
					crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(((Flowable)
					Compound.nil)))), ((Flowable) null), globals);
		}
		
		/// <summary>
		/// Level1 pipeline: the same scan, with labels 3, 4 and 5 and Symbols3.m23474 as the join
		/// function.
		/// </summary>
		public Flowable BeginSegmentsLevel1(Compound exp,
			Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			return ExpandSegmentsLevel1(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// The promise resumes through label 4 with the frame taken before SegmentKey was added.
		/// </summary>
		public Flowable ExpandSegmentsLevel1(Compound exp, Compound iseg,
			Frame cframe, Environment env, Globals globals) {
			Frame envf = cframe;
			Flowable tcall = null;
			SegmentAtom segment = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey,
				(Flowable) segment));
			for (; exp != Compound.nil; exp = exp.cdr,
					segment.setEnd(exp)) {
				if ((tcall = ExpandRestLevel1(exp, cframe, env, globals)) != KStream
						.theEmptyStream) {
					return tcall.interleave(new
							GenericPromise(this,4,new object[] {exp,iseg,envf,env,globals}));
				}
			}
			return ExpandRestLevel1(exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Each frame goes to BindRestSegmentLevel1 through label 3.
		/// </summary>
		public Flowable ExpandRestLevel1(Compound exp, Frame cframe,
			Environment env, Globals globals) {
			if (exp != Compound.nil) {
				Flowable tcall = ExpandExpressionLevel1(exp.car, cframe, env, globals);
				return tcall.flatmap(new GenericInternalFunction(this,3,new object[] {exp.cdr,env,globals}));
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable BindRestSegmentLevel1(Compound exp, Frame cframe,
			Environment env, Globals globals) {
			return AddEmptySegmentBindingLevel1(exp, exp, cframe, env, globals);
		}
		
		public Flowable AddEmptySegmentBindingLevel1(Compound exp, Compound iseg,
			Frame cframe, Environment env, Globals globals) {
			cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, (Flowable) new
					SegmentAtom(exp, (Compound) Compound.nil)));
			return cframe;
		}
		
		public Flowable ExpandExpressionLevel1(Sexp exp, Frame cframe,
			Environment env, Globals globals) {
			if ((exp = WfeHelper.wfeCheckExpression(exp)) != null) {
				return ExpandMatchedLevel1((Compound) exp, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Same head test against Symbols3.m23480 as ExpandMatched.
		/// </summary>
		public Flowable ExpandMatchedLevel1(Compound exp, Frame cframe,
			Environment env, Globals globals) {
			if (exp != Compound.nil) {
				if (exp.car.equalp(Symbols3.m23480) || (exp.car.typedExpressionp() &&
					exp.car.getExpression().equalp(Symbols3.m23480))) {
					cframe = cframe.addBinding(new Binding(Symbols3.HeadKey,
							(Flowable) exp.car));
					exp = exp.cdr;
				}
				else return KStream.theEmptyStream;
			}
			else return KStream.theEmptyStream;
	
			return AddRemainderBindingLevel1(exp, exp, cframe, env, globals);
		}
		
		public Flowable AddRemainderBindingLevel1(Compound exp, Compound iseg,
			Frame cframe, Environment env, Globals globals) {
			cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, (Flowable) new
					SegmentAtom(exp, (Compound) Compound.nil)));
			return cframe;
		}
		
		/// <summary>
		/// Same construction as BuildResult, joined by Symbols3.m23474.
		/// </summary>
		public Flowable BuildResultLevel1(Environment env,
			Globals globals) {
			return env.lookupVariable(Symbols3.m23474).
					apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.
					lookupVariable(Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.
					HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).
					crossAppend(((Flowable) Compound.nil)), ((Flowable) null), globals).
					crossCons(((Flowable) Compound.nil)), ((Flowable) null), globals).
					crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(((Flowable)
					Compound.nil)))), ((Flowable) null), globals);
		}
		
		/// <summary>
		/// Level0 pipeline: the same scan, with labels 0, 1 and 2 and Symbols3.z123473 as the join
		/// function.
		/// </summary>
		public Flowable BeginSegmentsLevel0(Compound exp,
			Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			return ExpandSegmentsLevel0(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// The promise resumes through label 1 with the frame taken before SegmentKey was added.
		/// </summary>
		public Flowable ExpandSegmentsLevel0(Compound exp, Compound iseg,
			Frame cframe, Environment env, Globals globals) {
			Frame envf = cframe;
			Flowable tcall = null;
			SegmentAtom segment = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey,
				(Flowable) segment));
			for (; exp != Compound.nil; exp = exp.cdr,
					segment.setEnd(exp)) {
				if ((tcall = ExpandRestLevel0(exp, cframe, env, globals)) != KStream
						.theEmptyStream) {
					return tcall.interleave(new
							GenericPromise(this,1,new object[] {exp,iseg,envf,env,globals}));
				}
			}
			return ExpandRestLevel0(exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Each frame goes to BindRestSegmentLevel0 through label 0.
		/// </summary>
		public Flowable ExpandRestLevel0(Compound exp, Frame cframe,
			Environment env, Globals globals) {
			if (exp != Compound.nil) {
				Flowable tcall = ExpandExpressionLevel0(exp.car, cframe, env, globals);
				return tcall.flatmap(new GenericInternalFunction(this,0,new object[] {exp.cdr,env,globals}));
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable BindRestSegmentLevel0(Compound exp, Frame cframe,
			Environment env, Globals globals) {
			return AddEmptySegmentBindingLevel0(exp, exp, cframe, env, globals);
		}
		
		public Flowable AddEmptySegmentBindingLevel0(Compound exp, Compound iseg,
			Frame cframe, Environment env, Globals globals) {
			cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, (Flowable) new
					SegmentAtom(exp, (Compound) Compound.nil)));
			return cframe;
		}
		
		public Flowable ExpandExpressionLevel0(Sexp exp, Frame cframe,
			Environment env, Globals globals) {
			if ((exp = WfeHelper.wfeCheckExpression(exp)) != null) {
				return ExpandMatchedLevel0((Compound) exp, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Same head test against Symbols3.m23480 as ExpandMatched.
		/// </summary>
		public Flowable ExpandMatchedLevel0(Compound exp, Frame cframe,
			Environment env, Globals globals) {
			if (exp != Compound.nil) {
				if (exp.car.equalp(Symbols3.m23480) || (exp.car.typedExpressionp() &&
					exp.car.getExpression().equalp(Symbols3.m23480))) {
					cframe = cframe.addBinding(new Binding(Symbols3.HeadKey,
							(Flowable) exp.car));
					exp = exp.cdr;
				}
				else return KStream.theEmptyStream;
			}
			else return KStream.theEmptyStream;
	
			return AddRemainderBindingLevel0(exp, exp, cframe, env, globals);
		}
		
		public Flowable AddRemainderBindingLevel0(Compound exp, Compound iseg,
			Frame cframe, Environment env, Globals globals) {
			cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, (Flowable) new
					SegmentAtom(exp, (Compound) Compound.nil)));
			return cframe;
		}
		
		/// <summary>
		/// Same construction as BuildResult, joined by Symbols3.z123473.
		/// </summary>
		public Flowable BuildResultLevel0(Environment env,
			Globals globals) {
			return env.lookupVariable(Symbols3.z123473).
					apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.
					lookupVariable(Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.
					HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).
					crossAppend(((Flowable) Compound.nil)), ((Flowable) null), globals).
					crossCons(((Flowable) Compound.nil)), ((Flowable) null), globals).
					crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(((Flowable)
					Compound.nil)))), ((Flowable) null), globals);
		}
	}
}
