/*
 * Implements a runtime closure that matches its one argument against an m24 form with two or three
 * arguments and evaluates the matching branch. A two-argument form binds m20 and z121 and returns
 * a value built from FilesAtom and z121 through ifmethod labels 43 or 44. A three-argument form
 * binds m20, m588 and z1589, lets m28, assigns it through label 45 or 46, then dispatches on
 * z1589. z1589 may be NameAtom, TypeAtom or SizeAtom, each bare or as a one-argument m42 form, and
 * each builds an m518 call around FileNameAtom, ContentTypeAtom or ContentLengthAtom; any other
 * value yields z163. Matchers return a Frame on success and KStream.theEmptyStream on failure, and
 * deferred steps come back through call and ifmethod by label.
 */
#pragma warning disable 0108
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;

namespace Zenletia.PHPCA.Maps
{
	// Declaration for dummypackage_dummyclass_HTTP_POST_FILES
	[System.Serializable]
	public class dummypackage_dummyclass_HTTP_POST_FILES : ClosureAtom
	{
			/// <summary>
			/// Hands the enclosing environment to ClosureAtom. The class declares no fields, so its
			/// code reads from that environment, the Globals passed to each call, and static slots
			/// on RequestEnvironment.RequestAtoms.
			/// </summary>
			public dummypackage_dummyclass_HTTP_POST_FILES(Environment env)
				:base(env)
			{

			}
			
			public override Flowable apply(Compound args, Flowable exp, Globals globals)
			{
				Environment env = null;
				// env starts as null, so mmpat builds a new environment that binds m8 from the
				// argument list. The methods below read the argument back through m8, not through
				// args.
				env = MUtils.mmpat(RequestEnvironment.SymbolAtoms.m8,  args, env);
				// From here on, every result flows back through the Flowable returned by the
				// chosen branch.
				return EvaluateTopLevelForm(env, globals);
			}
	
			public Flowable EvaluateTopLevelForm(Environment env, Globals globals)
			{
				// Only the head of m8's value is handed to the matchers below.
				var m = env.lookupVariable(RequestEnvironment.SymbolAtoms.m8).getHead();
				
				Flowable sol = null;
				Frame cframe = PairFrame.nil;			
				
				// Order matters: the two-argument form is tried before the three-argument form.
				// Both require functor m24 and an exact argument count, so an m24 form of any
				// other length falls through to nil. Success is detected by a reference comparison
				// with KStream.theEmptyStream.
				if ((sol = MatchTwoArgumentForm(m, cframe, env, globals)) != KStream.theEmptyStream)
				{
					// Layers the frame holding m20 and z121 over env, so branch labels 43 and 44
					// can look up z121.
					env = env.adjoin((Frame)sol.getHead());
					// ifinternalfunction chooses, for each value of m36, between ifmethod labels
					// 44 and 43, and the flatmap gathers the branch results.
					return env.lookupVariable(RequestEnvironment.SymbolAtoms.m36).flatmap(new ifinternalfunction(44, 43, this, env, globals));
				
				}
				else 
				if ((sol = MatchThirdForm(m, cframe, env, globals)) != KStream.theEmptyStream)
				{
					// The frame now binds m20, m588 and z1589 in that order, and
					// EvaluateExpression relies on the z1589 binding.
					env = env.adjoin((Frame)sol.getHead());
					return EvaluateArgumentForm(env, globals);
				
				}
				else 
					
				{
					sol = PairFrame.nil;
					// An argument that matches neither form gives Compound.nil instead of an
					// exception.
					return Compound.nil;
				}
			
			}
			
			/// <summary>
			/// Works as a let that binds m28 before the body runs. Its binding list is the static
			/// CompoundSlotE, a compound of two nils.
			/// </summary>
			public Flowable EvaluateArgumentForm(Environment env, Globals globals)
			{
				// Built on first use and kept in a static slot, so every instance and call reuses
				// the same compound object.
				if (RequestEnvironment.RequestAtoms.CompoundSlotE == null)
				{
					RequestEnvironment.RequestAtoms.CompoundSlotE = new Compound(Compound.nil, Compound.nil);
					
				}
				Flowable y1457_3 = RequestEnvironment.RequestAtoms.CompoundSlotE;
				
				// BuildSingleBinding accepts only a one-element list and binds m28 to its element.
				// Any other shape returns the empty stream.
				Flowable vx1x4 = BuildSingleBinding((Compound)y1457_3.getHead(), env, globals);
				// A binding list of the wrong shape raises OutOfTheLanguageException carrying
				// LetAtom instead of giving an empty result.
				if (KStream.theEmptyStream == vx1x4) throw new OutOfTheLanguageException(RequestEnvironment.RequestAtoms.LetAtom);
				
				// With a single solution the body runs directly on the extended environment.
				// Otherwise each solution goes to call label 3, which rebuilds the m28 binding
				// from that element before running EvaluateBody.
				if (y1457_3.isSingletonStream())
					
				{
					return EvaluateBody(env.adjoin((Frame)vx1x4.getHead()), globals);
				}
				else 
				{
					return y1457_3.flatmap(new  GenericInternalFunction( this , 3 , env, globals));
				}
				
			}
	
			/// <summary>
			/// A thin step between the let in EvaluateArgumentForm and RunAndEvaluate; it adds
			/// nothing to the environment.
			/// </summary>
			public Flowable EvaluateBody(Environment env, Globals globals)
			{
				Flowable sol = null;
				sol = RunAndEvaluate(env, globals);
				return sol;
				
			}
	
			public Flowable RunAndEvaluate(Environment env, Globals globals)
			{
				// The m36 test runs first, and forceAllSolutions drives it to completion, because
				// labels 45 and 46 assign m28 through setVariable. The selector sequences read
				// m28, so swapping these two lines would have them read m28 before that
				// assignment. The stream the branch returns is discarded.
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m36).flatmap(new ifinternalfunction(46, 45, this, env, globals)).forceAllSolutions();
				return EvaluateExpression(env, globals);
			}
			
			public Flowable EvaluateExpression(Environment env, Globals globals)
			{
				// z1589 is the third argument bound by BindThreeArguments, the only path that
				// reaches this method.
				var ht_URLS_SERVER_name = env.lookupVariable(RequestEnvironment.SymbolAtoms.z1589).getHead();
				
				Flowable sol = null;
				Frame cframe = PairFrame.nil;
				
				// Three selectors are tried in turn: NameAtom, TypeAtom, then SizeAtom. For
				// example, a z1589 of TypeAtom fails the first matcher, passes the second and runs
				// ApplyBindingSequence. Each matcher only needs a non-empty stream, and the head
				// of that stream is the frame that gets adjoined.
				if ((sol = MatchFirstForm(ht_URLS_SERVER_name,
					cframe, env, globals)) != KStream.theEmptyStream)
				{
					env = env.adjoin((Frame)sol.getHead());
					return ApplyExpansionSequence(env, globals);
				
				}
				else 
				if ((sol = MatchSecondForm(ht_URLS_SERVER_name,
					cframe, env, globals)) != KStream.theEmptyStream)
				{
					env = env.adjoin((Frame)sol.getHead());
					return ApplyBindingSequence(env, globals);
				
				}
				else 
				if ((sol = MatchAlternativeForm(ht_URLS_SERVER_name,
					cframe, env, globals)) != KStream.theEmptyStream)
				{
					env = env.adjoin((Frame)sol.getHead());
					return ApplyGeneratedSequence(env, globals);
				
				}
				else 
					
				{
					
					// No selector matched. The head of PairFrame.nil is adjoined, and the result
					// is whatever value z163 has in the environment.
					sol = PairFrame.nil;
					env = env.adjoin((Frame) sol.getHead());
					return env.lookupVariable(RequestEnvironment.SymbolAtoms.z163);
				}
				
			
			}
	
			/// <summary>
			/// Handles the SizeAtom selector. ApplyExpansionSequence and ApplyBindingSequence have
			/// the same shape and differ only in their ifinternalfunction labels and property atom,
			/// so an edit to one usually has to be repeated in the other two to keep them parallel.
			/// </summary>
			public Flowable ApplyGeneratedSequence(Environment env, Globals globals)
			{
				// The z1517 test on m588 is forced first for its effect. Label 52 applies z1119 to
				// m516, label 51 returns nil, and whatever comes back is dropped.
				env.lookupVariable(RequestEnvironment.SymbolAtoms.z1517).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m588).
				crossCons(Compound.nil),
				null, globals).flatmap(new ifinternalfunction(52, 51, this, env, globals)).forceAllSolutions();
				// Applies m518 to three arguments. The first is z1519 applied to a z171 expression
				// (m32 of m28 and FilesAtom, then z173 of m588) and to z1521 called with no
				// arguments. The second is m32 of that same z171 expression and ContentLengthAtom.
				// The third is EmptyStringAtom. The z171 expression is built and evaluated twice,
				// not shared.
				return env.lookupVariable(RequestEnvironment.SymbolAtoms.m518).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.z1519).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.z171).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m32).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m28).
				crossCons(RequestEnvironment.RequestAtoms.FilesAtom.
				crossCons(Compound.nil)),
				null, globals).
				crossCons(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.z173).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m588).
				crossCons(Compound.nil),
				null, globals).
				crossCons(Compound.nil)),
				null, globals).
				crossCons(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.z1521).apply(
				Compound.nil,
				null, globals).
				crossCons(Compound.nil)),
				null, globals).
				crossCons(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m32).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.z171).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m32).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m28).
				crossCons(RequestEnvironment.RequestAtoms.FilesAtom.
				crossCons(Compound.nil)),
				null, globals).
				crossCons(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.z173).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m588).
				crossCons(Compound.nil),
				null, globals).
				crossCons(Compound.nil)),
				null, globals).
				crossCons(
				RequestEnvironment.RequestAtoms.ContentLengthAtom.
				crossCons(Compound.nil)),
				null, globals).
				crossCons(
				RequestEnvironment.RequestAtoms.EmptyStringAtom.
				crossCons(Compound.nil))),
				null, globals);
			}
			
			/// <summary>
			/// Returns the bare SizeAtom check interleaved with a GenericPromise for label 2. call
			/// routes that label to ResolveAlternativeForm, so the m42-wrapped form is tried as a
			/// deferred alternative.
			/// </summary>
			public Flowable MatchAlternativeForm(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				Frame nc = cframe;
				
				Flowable result = null;
				
					result = CheckAlternativeTag(exp, cframe, env, globals);
				
				return result.interleave(new GenericPromise(this, 2, exp, nc, env, globals));
			}
			
			/// <summary>
			/// Reached only through call label 2, with the exp and frame captured by the promise.
			/// </summary>
			public Flowable ResolveAlternativeForm(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				return MatchAlternativeBody(exp, cframe,env, globals);
			}
	
			/// <summary>
			/// Succeeds with the unchanged frame when exp equals SizeAtom under equalp. The frame
			/// gains no bindings because the selector holds no variables.
			/// </summary>
			public Flowable CheckAlternativeTag(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				return
					(
						
							((Sexp)exp).equalp(RequestEnvironment.RequestAtoms.SizeAtom) == false) ? KStream.theEmptyStream: /* else */ cframe;
			}
	
			public Flowable MatchAlternativeBody(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				// A non-null result from wfeFunctorCheckExpression with m42 is cast to Compound,
				// and its cdr is taken as the argument list.
				if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RequestEnvironment.SymbolAtoms.m42)) != null)
					return MatchSingleAlternative(((Compound)exp).cdr, cframe,env, globals);
				else
					return KStream.theEmptyStream;	
			}
	
			public Flowable MatchSingleAlternative(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				// Accepts exactly one argument equal to SizeAtom. An empty list, two or more
				// arguments, or any other atom give the empty stream.
				return
					(
						
							( (object)exp != Compound.nil && (object)exp.cdr == Compound.nil && exp.car.equalp(RequestEnvironment.RequestAtoms.SizeAtom))) ? cframe: /* else */ KStream.theEmptyStream;
			}
	
			/// <summary>
			/// Handles the TypeAtom selector with the same sequence as ApplyGeneratedSequence,
			/// using labels 50 and 49 and ContentTypeAtom.
			/// </summary>
			public Flowable ApplyBindingSequence(Environment env, Globals globals)
			{
				env.lookupVariable(RequestEnvironment.SymbolAtoms.z1517).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m588).
				crossCons(Compound.nil),
				null, globals).flatmap(new ifinternalfunction(50, 49, this, env, globals)).forceAllSolutions();
				// m518 gets the same first and third arguments as in the other two sequences; only
				// the m32 property atom in the second argument is ContentTypeAtom.
				return env.lookupVariable(RequestEnvironment.SymbolAtoms.m518).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.z1519).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.z171).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m32).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m28).
				crossCons(RequestEnvironment.RequestAtoms.FilesAtom.
				crossCons(Compound.nil)),
				null, globals).
				crossCons(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.z173).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m588).
				crossCons(Compound.nil),
				null, globals).
				crossCons(Compound.nil)),
				null, globals).
				crossCons(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.z1521).apply(
				Compound.nil,
				null, globals).
				crossCons(Compound.nil)),
				null, globals).
				crossCons(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m32).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.z171).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m32).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m28).
				crossCons(RequestEnvironment.RequestAtoms.FilesAtom.
				crossCons(Compound.nil)),
				null, globals).
				crossCons(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.z173).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m588).
				crossCons(Compound.nil),
				null, globals).
				crossCons(Compound.nil)),
				null, globals).
				crossCons(
				RequestEnvironment.RequestAtoms.ContentTypeAtom.
				crossCons(Compound.nil)),
				null, globals).
				crossCons(
				RequestEnvironment.RequestAtoms.EmptyStringAtom.
				crossCons(Compound.nil))),
				null, globals);
			}
			
			public Flowable MatchSecondForm(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				Frame nc = cframe;
				
				Flowable result = null;
				
					result = CheckSecondTag(exp, cframe, env, globals);
				
				// Label 1 defers the m42-wrapped TypeAtom match to ResolveSecondForm through call.
				return result.interleave(new GenericPromise(this, 1, exp, nc, env, globals));
			}
			
			public Flowable ResolveSecondForm(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				return MatchSecondBody(exp, cframe,env, globals);
			}
	
			/// <summary>
			/// Bare-atom check: exp must equal TypeAtom, and the frame passes through unchanged.
			/// </summary>
			public Flowable CheckSecondTag(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				return
					(
						
							((Sexp)exp).equalp(RequestEnvironment.RequestAtoms.TypeAtom) == false) ? KStream.theEmptyStream: /* else */ cframe;
			}
	
			/// <summary>
			/// Same unwrapping as MatchAlternativeBody: functor m42, then the argument list is
			/// checked by MatchSecondSingle.
			/// </summary>
			public Flowable MatchSecondBody(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RequestEnvironment.SymbolAtoms.m42)) != null)
					return MatchSecondSingle(((Compound)exp).cdr, cframe,env, globals);
				else
					return KStream.theEmptyStream;	
			}
	
			/// <summary>
			/// For example, (m42 TypeAtom) passes, while (m42 TypeAtom TypeAtom) fails because its
			/// cdr holds a second element.
			/// </summary>
			public Flowable MatchSecondSingle(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				return
					(
						
							( (object)exp != Compound.nil && (object)exp.cdr == Compound.nil && exp.car.equalp(RequestEnvironment.RequestAtoms.TypeAtom))) ? cframe: /* else */ KStream.theEmptyStream;
			}
	
			/// <summary>
			/// Handles the NameAtom selector, using labels 48 and 47 and FileNameAtom.
			/// </summary>
			public Flowable ApplyExpansionSequence(Environment env, Globals globals)
			{
				env.lookupVariable(RequestEnvironment.SymbolAtoms.z1517).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m588).
				crossCons(Compound.nil),
				null, globals).flatmap(new ifinternalfunction(48, 47, this, env, globals)).forceAllSolutions();
				// Same three-argument m518 call as the Size and Type sequences, with FileNameAtom
				// as the property atom in the second argument.
				return env.lookupVariable(RequestEnvironment.SymbolAtoms.m518).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.z1519).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.z171).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m32).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m28).
				crossCons(RequestEnvironment.RequestAtoms.FilesAtom.
				crossCons(Compound.nil)),
				null, globals).
				crossCons(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.z173).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m588).
				crossCons(Compound.nil),
				null, globals).
				crossCons(Compound.nil)),
				null, globals).
				crossCons(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.z1521).apply(
				Compound.nil,
				null, globals).
				crossCons(Compound.nil)),
				null, globals).
				crossCons(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m32).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.z171).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m32).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m28).
				crossCons(RequestEnvironment.RequestAtoms.FilesAtom.
				crossCons(Compound.nil)),
				null, globals).
				crossCons(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.z173).apply(
				env.lookupVariable(RequestEnvironment.SymbolAtoms.m588).
				crossCons(Compound.nil),
				null, globals).
				crossCons(Compound.nil)),
				null, globals).
				crossCons(
				RequestEnvironment.RequestAtoms.FileNameAtom.
				crossCons(Compound.nil)),
				null, globals).
				crossCons(
				RequestEnvironment.RequestAtoms.EmptyStringAtom.
				crossCons(Compound.nil))),
				null, globals);
			}
			
			public Flowable MatchFirstForm(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				Frame nc = cframe;
				
				Flowable result = null;
				
					result = CheckFirstTag(exp, cframe, env, globals);
				
				// Label 0 defers the m42-wrapped NameAtom match to ResolveFirstForm through call.
				return result.interleave(new GenericPromise(this, 0, exp, nc, env, globals));
			}
			
			public Flowable ResolveFirstForm(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				return MatchFirstBody(exp, cframe,env, globals);
			}
	
			/// <summary>
			/// Succeeds only when exp equals NameAtom under equalp.
			/// </summary>
			public Flowable CheckFirstTag(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				return
					(
						
							((Sexp)exp).equalp(RequestEnvironment.RequestAtoms.NameAtom) == false) ? KStream.theEmptyStream: /* else */ cframe;
			}
	
			/// <summary>
			/// Unwraps an m42 form before checking that its single argument is NameAtom.
			/// </summary>
			public Flowable MatchFirstBody(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RequestEnvironment.SymbolAtoms.m42)) != null)
					return MatchFirstSingle(((Compound)exp).cdr, cframe,env, globals);
				else
					return KStream.theEmptyStream;	
			}
	
			/// <summary>
			/// Needs a non-nil list with a nil cdr whose car equals NameAtom.
			/// </summary>
			public Flowable MatchFirstSingle(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				return
					(
						
							( (object)exp != Compound.nil && (object)exp.cdr == Compound.nil && exp.car.equalp(RequestEnvironment.RequestAtoms.NameAtom))) ? cframe: /* else */ KStream.theEmptyStream;
			}
	
			/// <summary>
			/// Starts from PairFrame.nil rather than a caller frame. For example, the list (v)
			/// gives a frame with m28 = v, while () or (v w) give the empty stream.
			/// </summary>
			public Flowable BuildSingleBinding(Compound exp, Environment env, Globals globals)
			{
				Frame cframe = PairFrame.nil;
				if ((Sexp) exp != Compound.nil && (Sexp) exp.cdr == Compound.nil)
				{
					
					// The element is bound as is, without being evaluated here.
					cframe = cframe.addBinding( new Binding( RequestEnvironment.SymbolAtoms.m28 , exp.car));
					
					return cframe;
				}
				else
				{
					return KStream.theEmptyStream;
				}
			}
			
			public Flowable MatchThirdForm(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				// Shares functor m24 with MatchTwoArgumentForm, so the argument count alone tells
				// the two forms apart.
				if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RequestEnvironment.SymbolAtoms.m24)) != null)
					return BindThreeArguments(((Compound)exp).cdr, cframe,env, globals);
				else
					return KStream.theEmptyStream;	
			}
	
			public Flowable BindThreeArguments(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				// For (a b c) the frame binds m20 = a, m588 = b and z1589 = c; any other length
				// gives the empty stream.
				if (exp.Length()==3)
				{
					
					cframe = cframe.addBinding( new Binding( RequestEnvironment.SymbolAtoms.m20 , exp.car));
					exp = exp.cdr;
					cframe = cframe.addBinding( new Binding( RequestEnvironment.SymbolAtoms.m588 , exp.car));
					exp = exp.cdr;
					cframe = cframe.addBinding( new Binding( RequestEnvironment.SymbolAtoms.z1589 , exp.car));
					exp = exp.cdr;
					return cframe;
				}
				else
				{
					return KStream.theEmptyStream;
				}
			}

			public Flowable MatchTwoArgumentForm(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				// Same m24 unwrapping as MatchThirdForm, followed by a check for exactly two
				// arguments.
				if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RequestEnvironment.SymbolAtoms.m24)) != null)
					return BindTwoArguments(((Compound)exp).cdr, cframe,env, globals);
				else
					return KStream.theEmptyStream;	
			}
	
			public Flowable BindTwoArguments(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				// For (a b) the frame binds m20 = a and z121 = b. A three-element list fails here,
				// and EvaluateTopLevelForm then tries MatchThirdForm.
				if (exp.Length()==2)
				{
					
					cframe = cframe.addBinding( new Binding( RequestEnvironment.SymbolAtoms.m20 , exp.car));
					exp = exp.cdr;
					cframe = cframe.addBinding( new Binding( RequestEnvironment.SymbolAtoms.z121 , exp.car));
					exp = exp.cdr;
					return cframe;
				}
				else
				{
					return KStream.theEmptyStream;
				}
			}
			
			/// <summary>
			/// Continuation dispatcher for the runtime. Labels 0 to 2 resume the deferred m42
			/// matchers, with state holding exp, frame, env and globals in that order. Label 3 runs
			/// the per-solution let body from EvaluateArgumentForm, with state holding env and
			/// globals and arg carrying the solution. Any other label returns null.
			/// </summary>
			public override Flowable call(int label, object[] state, Sexp arg)
			{
				
				
				Flowable result = null;
				
			switch (label)
			{
				case 0:
		result = ResolveFirstForm(
					(Sexp) state[0],
					(Frame) state[1],
					(Environment) state[2],
					(Globals) state[3]);
				break;
				
				case 1:
		result = ResolveSecondForm(
					(Sexp) state[0],
					(Frame) state[1],
					(Environment) state[2],
					(Globals) state[3]);
				break;
				
				case 2:
		result = ResolveAlternativeForm(
					(Sexp) state[0],
					(Frame) state[1],
					(Environment) state[2],
					(Globals) state[3]);
				break;
				
				case 3:
		// Rebuilds the single-solution m28 binding, this time from this solution rather than from
		// the first.
		result = EvaluateBody(
					((Environment) state[0]).adjoin((Frame)BuildSingleBinding(
						
						(Compound) arg,
						((Environment) state[0]),
						(Globals) state[1]).getHead()), (Globals) state[1]);
				break;
			}
				
				return result;
			}
	
			/// <summary>
			/// Branch bodies for the ifinternalfunction objects built above. The labels come in
			/// pairs, 43/44, 45/46, 47/48, 49/50 and 51/52, and each pair comes from one call site.
			/// Unlisted labels return null.
			/// </summary>
			public override Flowable ifmethod(int label, Environment env,Globals globals)
			{
				Flowable result = null;
				switch(label)
				{
					case 51:
					// 51
					result = Compound.nil;
					break;
					
					// Labels 47, 49 and 51 return nil, while 48, 50 and 52 apply z1119 to m516.
					// The three pairs have identical bodies and belong to the Name, Type and Size
					// sequences in that order.
					case 52:
					// 52
					result = env.lookupVariable(RequestEnvironment.SymbolAtoms.z1119).apply(
						env.lookupVariable(RequestEnvironment.SymbolAtoms.m516).
						crossCons(Compound.nil),
						null, globals);
				
					break;
	
					case 49:
					// 49
					result = Compound.nil;
					break;
					
					case 50:
					// 50
					result = env.lookupVariable(RequestEnvironment.SymbolAtoms.z1119).apply(
						env.lookupVariable(RequestEnvironment.SymbolAtoms.m516).
						crossCons(Compound.nil),
						null, globals);
				
					break;
	
					case 47:
					// 47
					result = Compound.nil;
					break;
					
					case 48:
					// 48
					result = env.lookupVariable(RequestEnvironment.SymbolAtoms.z1119).apply(
						env.lookupVariable(RequestEnvironment.SymbolAtoms.m516).
						crossCons(Compound.nil),
						null, globals);
				
					break;
	
					// Labels 45 and 46 serve RunAndEvaluate and assign m28 in place with
					// setVariable. Label 45 stores m12 applied to the one-element list
					// (RequestAtom), cached in CompoundSlotG, which label 43 also uses.
					case 45:
					// 45
					if (RequestEnvironment.RequestAtoms.CompoundSlotG == null)
					{
						RequestEnvironment.RequestAtoms.CompoundSlotG = new Compound(RequestEnvironment.RequestAtoms.RequestAtom, Compound.nil);
					}
					result =
					env.setVariable(RequestEnvironment.SymbolAtoms.m28,
					env.lookupVariable(RequestEnvironment.SymbolAtoms.m12).apply(
					
					RequestEnvironment.RequestAtoms.CompoundSlotG, 
					null,
					  globals));
					
					break;
				// Label 46 starts from m12 applied to (HttpContextAtom), cached in CompoundSlotF,
				// then applies m32 with CurrentAtom and again with RequestAtom, and assigns the
				// result to m28.
				case 46:
					// 46
					if (RequestEnvironment.RequestAtoms.CompoundSlotF == null)
					{
						RequestEnvironment.RequestAtoms.CompoundSlotF = new Compound(RequestEnvironment.RequestAtoms.HttpContextAtom, Compound.nil);
					}
					result =
					env.setVariable(RequestEnvironment.SymbolAtoms.m28,
					env.lookupVariable(RequestEnvironment.SymbolAtoms.m32).apply(
					env.lookupVariable(RequestEnvironment.SymbolAtoms.m32).apply(
					env.lookupVariable(RequestEnvironment.SymbolAtoms.m12).apply(
					
					RequestEnvironment.RequestAtoms.CompoundSlotF, 
					null,
					  globals).crossCons(
					
					RequestEnvironment.RequestAtoms.CurrentAtom.crossCons(
					Compound.nil)),
					null, globals).crossCons(
					
					RequestEnvironment.RequestAtoms.RequestAtom.crossCons(
					Compound.nil)),
					null, globals));
					
					break;
				// Labels 43 and 44 give the two-argument form's result: z171 applied to m32 of a
				// request value and FilesAtom, and to z173 of z121 taken from the matched frame.
				// Label 43 takes the request value from m12 of (RequestAtom).
				case 43:
					// 43
					if (RequestEnvironment.RequestAtoms.CompoundSlotG == null)
					{
						RequestEnvironment.RequestAtoms.CompoundSlotG = new Compound(RequestEnvironment.RequestAtoms.RequestAtom, Compound.nil);
					}
					result =
					env.lookupVariable(RequestEnvironment.SymbolAtoms.z171).apply(
					env.lookupVariable(RequestEnvironment.SymbolAtoms.m32).apply(
					env.lookupVariable(RequestEnvironment.SymbolAtoms.m12).apply(
					
					RequestEnvironment.RequestAtoms.CompoundSlotG, 
					null,
					  globals).crossCons(
					
					RequestEnvironment.RequestAtoms.FilesAtom.crossCons(
					Compound.nil)),
					null, globals).crossCons(
					env.lookupVariable(RequestEnvironment.SymbolAtoms.z173).apply(
					env.lookupVariable(RequestEnvironment.SymbolAtoms.z121).
					crossCons(Compound.nil),
					null, globals).crossCons(Compound.nil)),
					null, globals);
					
					break;
				// Label 44 reaches the request value through the same HttpContextAtom,
				// CurrentAtom, RequestAtom chain as label 46, then adds FilesAtom.
				case 44:
					// 44
					if (RequestEnvironment.RequestAtoms.CompoundSlotF == null)
					{
						RequestEnvironment.RequestAtoms.CompoundSlotF = new Compound(RequestEnvironment.RequestAtoms.HttpContextAtom, Compound.nil);
					}
					result =
					env.lookupVariable(RequestEnvironment.SymbolAtoms.z171).apply(
					env.lookupVariable(RequestEnvironment.SymbolAtoms.m32).apply(
					env.lookupVariable(RequestEnvironment.SymbolAtoms.m32).apply(
					env.lookupVariable(RequestEnvironment.SymbolAtoms.m32).apply(
					env.lookupVariable(RequestEnvironment.SymbolAtoms.m12).apply(
					
					RequestEnvironment.RequestAtoms.CompoundSlotF, 
					null,
					  globals).crossCons(
					
					RequestEnvironment.RequestAtoms.CurrentAtom.crossCons(
					Compound.nil)),
					null, globals).crossCons(
					
					RequestEnvironment.RequestAtoms.RequestAtom.crossCons(
					Compound.nil)),
					null, globals).crossCons(
					
					RequestEnvironment.RequestAtoms.FilesAtom.crossCons(
					Compound.nil)),
					null, globals).crossCons(
					env.lookupVariable(RequestEnvironment.SymbolAtoms.z173).apply(
					env.lookupVariable(RequestEnvironment.SymbolAtoms.z121).
					crossCons(Compound.nil),
					null, globals).crossCons(Compound.nil)),
					null, globals);
					
					break;
				
				}
				// Labels 45 and 46 return whatever setVariable yields, and RunAndEvaluate discards
				// that value.
				return result;
			}
	
			
		}		
		

}
