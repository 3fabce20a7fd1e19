/*
 * Rule-based closures that rewrite a method's modifier list to add an override marker, search
 * parent classes for a method handle, and recognise calls to three fixed names.
 * IndexedAction.apply picks one rule by closureid and matches the argument list against that
 * rule's pattern, which yields a Frame of bindings. It then runs the rule body in the closure
 * environment adjoined with that frame. Rule bodies call runtime functions found by symbol in the
 * environment, and they express conditionals as chains of ifinternalfunction objects whose
 * numbered branches come back to ifmethod. KnownCallMatcher is the pattern behind rule 0; like the
 * other matchers it returns the empty stream for no match and a frame for a match.
 */
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.storage.sexpressions;
using Zenletia.Kablok.Runtime.evaluator;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__nfuipe_efdmbsbujpo_mtq
{
	/// <summary>
	/// Closure whose behaviour is chosen by closureid: 0 tests for a known call, 1 looks up a
	/// method handle, 2 answers a lookup with a nil parent, and 3 computes override modifiers.
	/// ifmethod, call and apply each dispatch on numeric labels rather than using separate classes.
	/// </summary>
	[System.Serializable]
	public class IndexedAction : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{

		/// <summary>
		/// Selects which of apply's four rules this instance runs.
		/// </summary>
		private int closureid= (int)0;
		/// <summary>
		/// globals is accepted but not stored. The env used unqualified in call and apply is not
		/// declared here, so it comes from the base closure given env.
		/// </summary>
		public IndexedAction (int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base (env){
			closureid = cid;
		}

		/// <summary>
		/// Branch bodies for the ifinternalfunction chains built in this class, keyed by the labels
		/// stored in each chain object. The way the chains are built shows the first label of a
		/// pair as the branch for a true test and the second for a false one. env here is the
		/// environment handed to that chain, so MethodHandle, NewMapMods and MethodName resolve to
		/// the values the running rule defined or bound.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			switch(label){
			// False branch of the final test in ComputeOverrideModsBody: testing the constant TRUE
			// with branches 306 and 305 always lands on 306, so the unchanged NewMapMods segment
			// becomes the result.
			case 315:
				result = (((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Zenletia.Kablok.Runtime.evaluator.Globals.TRUE).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(((int) 306),((int) 305), this, env, globals))); 
				break;
			// True branch of that final test: every condition held, so the virtual marker is
			// swapped for the override marker.
			case 316:
				result = AddOverrideModifier(env, globals); 
				break;
			// False branch of the first conjunct: the override marker is already present, so the
			// whole condition is FALSE and the handle tests are skipped.
			case 313:
				result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE; 
				break;
			// Second and third conjuncts: branches 308 and 307 negate the IsEqual test of
			// MethodHandle against nil. Only a non-nil handle goes on to branch 310, and a nil one
			// goes to 309.
			case 314:
				result = env.lookupVariable(SymbolRegistry.IsEqual).apply(env.lookupVariable(SymbolRegistry.MethodHandle).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null),globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(((int) 308),((int) 307), this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(((int) 310),((int) 309), this, env, globals)); 
				break;
			// Branches 312 and 311 negate SegmentIncludes: a modifier segment without the override
			// marker gives TRUE, and one that already has it gives FALSE.
			case 311:
				result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE; 
				break;
			case 312:
				result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE; 
				break;
			// A nil handle ends the chain with FALSE.
			case 309:
				result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE; 
				break;
			// Last conjunct: the truth value from IsFromUser on the handle and MethodName decides
			// the whole condition.
			case 310:
				result = env.lookupVariable(SymbolRegistry.IsFromUser).apply(env.lookupVariable(SymbolRegistry.MethodHandle).crossCons(env.lookupVariable(SymbolRegistry.MethodName).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null),globals);  
				break;
			// TRUE here means IsEqual found the handle different from nil.
			case 307:
				result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE; 
				break;
			case 308:
				result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE; 
				break;
			case 305:
				result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE; 
				break;
			// Result when no override is added: NewMapMods exactly as the rule-3 pattern bound it.
			case 306:
				result = env.lookupVariable(SymbolRegistry.NewMapMods); 
				break;
			// IsNull was false: the class behind Parent declares the method itself, so its handle
			// is the answer.
			case 303:
				result = env.lookupVariable(SymbolRegistry.MethodHandle); 
				break;
			// IsNull was true: the search moves one level up by calling
			// FindOverridenMethodFromParent with GetParent of Parent's handle and the same name
			// and parameter list. A nil first argument with name and parameters is the shape rule
			// 2 matches, and rule 2 answers nil.
			case 304:
				result = env.lookupVariable(SymbolRegistry.FindOverridenMethodFromParent).apply(env.lookupVariable(SymbolRegistry.GetParent).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolRegistry.GetHandle, env.lookupVariable(SymbolRegistry.Parent)).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null),globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null),globals).crossCons(env.lookupVariable(SymbolRegistry.MethodName).crossCons(env.lookupVariable(SymbolRegistry.MethodParams).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null),globals); 
				break;
			}
			return result;
		}
		/// <summary>
		/// Pattern for rule 3. The first argument must be a form headed by DoubleGreaterNewMods,
		/// whose other elements become the NewMapMods segment. Exactly one more argument must
		/// follow, and call label 1 binds it as CompleteMapName. Example: args (F m1 m2) X, with F
		/// that functor, give a frame binding NewMapMods to m1 m2 and CompleteMapName to X. An
		/// empty list, or a failure in either part, gives the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOverrideModsArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			// Matching starts from an empty frame, and each successful step returns an extended
			// frame.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil);
			if (exp != ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
				// For every frame the first pattern yields, call label 1 continues with the
				// remaining arguments. cdr, env and globals travel in the state array in that
				// order.
				return (MatchNewModsPattern(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) exp.car), cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[]{ (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp.cdr, (Zenletia.Kablok.Runtime.evaluator.environments.Environment) env, (Zenletia.Kablok.Runtime.evaluator.Globals) globals})));
			}
			else {
				return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
		/// <summary>
		/// Succeeds only when exactly one element remains, so zero, or two or more, trailing
		/// arguments reject the whole list. On success the frame itself is returned as the single
		/// result.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindCompleteMapName(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if (exp != ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && exp.cdr == ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.CompleteMapName, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car)));
				return cframe;
			}
			else {
				return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
		/// <summary>
		/// Rejects anything that is not a form headed by DoubleGreaterNewMods. On success the
		/// functor is dropped and the other elements go to BindNewModsSegment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNewModsPattern(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolRegistry.DoubleGreaterNewMods))!=null) {
				return BindNewModsSegment(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
			}
			else {
				return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
		/// <summary>
		/// The segment starts at the first remaining element, so exp is passed both as the list and
		/// as the segment start.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindNewModsSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return (BindNewModsSegmentFrom(exp, exp, cframe, env, globals));
		}
		/// <summary>
		/// Binds NewMapMods to all the given elements as one SegmentAtom, so any count of modifiers
		/// matches, including none.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindNewModsSegmentFrom(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.NewMapMods, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))); 
			return cframe;
		}
		/// <summary>
		/// Defines ResultSymbol as nil in the adjoined environment before the body runs. This gives
		/// the body's setVariable a binding in this scope to update, so the value the body returns
		/// belongs to this evaluation.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ComputeOverrideMods(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) env.defineVariable(SymbolRegistry.ResultSymbol,((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))).forceAllSolutions(); 
			return ComputeOverrideModsBody(env, globals);  
		}
		/// <summary>
		/// Sets MethodHandle to FindOverridenMethod applied to the current class handle, NameSymbol
		/// and Params. The result is the override-augmented segment when three things hold: the
		/// modifiers lack the override marker, the handle is not nil, and IsFromUser accepts it.
		/// Otherwise the result is NewMapMods unchanged. CurrentClassRef, NameSymbol and Params are
		/// not bound by the rule-3 pattern, so they have to be visible in the closure environment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ComputeOverrideModsBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) env.defineVariable(SymbolRegistry.MethodHandle,env.lookupVariable(SymbolRegistry.FindOverridenMethod).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolRegistry.GetHandle, env.lookupVariable(SymbolRegistry.CurrentClassRef)).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null),globals).crossCons(env.lookupVariable(SymbolRegistry.NameSymbol).crossCons(env.lookupVariable(SymbolRegistry.Params).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null),globals))).forceAllSolutions();
			// The three flatmapped tests form an and: the modifiers do not include the override
			// marker, the handle is not nil, and IsFromUser holds. Each test is reached only
			// through the true branch of the one before it. Example: mods m1 V, with V the
			// PercentVirtual value and a user-level handle, give m1 O, with O the PercentOverride
			// value. Mods m1 O come back as they are.
			env.setVariable(SymbolRegistry.ResultSymbol,env.lookupVariable(SymbolRegistry.SegmentIncludes).apply(env.lookupVariable(SymbolRegistry.PercentOverride).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null),globals).crossCons(env.lookupVariable(SymbolRegistry.NewMapMods).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null),globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(((int) 312),((int) 311), this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(((int) 314),((int) 313), this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(((int) 316),((int) 315), this, env, globals))).forceAllSolutions(); 
			return env.lookupVariable(SymbolRegistry.ResultSymbol);
		}
		/// <summary>
		/// First rewrites NewMapMods in the environment, using SegmentMinus to remove the segment
		/// holding the virtual marker. It then returns a Segment of the reduced list with the
		/// override marker appended. Example: m1 V m2 becomes m1 m2 O. The setVariable must run
		/// before the return line so that the appended list is built from the reduced one.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddOverrideModifier(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			env.setVariable(SymbolRegistry.NewMapMods,env.lookupVariable(SymbolRegistry.SegmentMinus).apply(env.lookupVariable(SymbolRegistry.NewMapMods).crossCons(env.lookupVariable(SymbolRegistry.Segment).apply(env.lookupVariable(SymbolRegistry.PercentVirtual).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null),globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null),globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null),globals)).forceAllSolutions(); 
			return env.lookupVariable(SymbolRegistry.Segment).apply(env.lookupVariable(SymbolRegistry.NewMapMods).crossAppend(env.lookupVariable(SymbolRegistry.PercentOverride).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null),globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null),globals); 
		}
		/// <summary>
		/// Pattern for rule 2: exactly three arguments, with nil first, and the second and third
		/// bound as MethodName and MethodParams. Example: (nil n p) matches. (c n p) with a non-nil
		/// c, or a list of any other length, gives the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNilParentArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil);
			// The nested if without braces pairs its first else with the nil test and its second
			// else with the length test.
			if (exp.Length() == ((long) 3)) if (exp.car != ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
					return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				} else {
					// Steps past the nil parent, which gets no binding.
					exp = ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp.cdr);
					cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.MethodName, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car)));
					exp = ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp.cdr);
					cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.MethodParams, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car)));
					exp = ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp.cdr);
					return cframe;
				}
			else {
				return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
		/// <summary>
		/// Body of rule 2: with no parent class left to search, the lookup answers nil.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable NilParentLookup(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
		}
		/// <summary>
		/// Pattern for rule 1: exactly three arguments, bound in order as Parent, MethodName and
		/// MethodParams. Their values are not checked, so a nil Parent also fits this shape.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchMethodLookupArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil);
			if (exp.Length() == ((long) 3)) {
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.Parent, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car)));
				exp = ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp.cdr);
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.MethodName, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car)));
				exp = ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp.cdr);
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.MethodParams, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car)));
				exp = ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp.cdr);
				return cframe;
			}
			else {
				return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
		/// <summary>
		/// Defines MethodHandle from GetMethodHandle, applied to the handle that GetHandle gives
		/// for Parent together with the name and parameters. It then branches on IsNull: an
		/// existing handle is returned through branch 303, and a missing one sends the search to
		/// the parent class through branch 304. Example: if class C lacks the method and its parent
		/// B declares it, the lookup on C gives null, the search moves to B, and B's handle comes
		/// back.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupMethodHandle(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) env.defineVariable(SymbolRegistry.MethodHandle,env.lookupVariable(SymbolRegistry.GetMethodHandle).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolRegistry.GetHandle, env.lookupVariable(SymbolRegistry.Parent)).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null),globals).crossCons(env.lookupVariable(SymbolRegistry.MethodName).crossCons(env.lookupVariable(SymbolRegistry.MethodParams).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null),globals))).forceAllSolutions();
			return env.lookupVariable(SymbolRegistry.IsNull).apply(env.lookupVariable(SymbolRegistry.MethodHandle).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null),globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(((int) 304),((int) 303), this, env, globals));
		}
		/// <summary>
		/// Pattern for rule 0: exactly one argument, matched by MatchSchArgs with a list holding
		/// one KnownCallMatcher. Each resulting frame is passed through a
		/// SchMatcherInternalFunction built with the same matcher list and expression. Any other
		/// argument count gives the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKnownCallArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil);
			if (exp != ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && exp.cdr == ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
				return new Zenletia.Kablok.Runtime.matcher.MatchSchArgs().apply(new Zenletia.Kablok.Runtime.matcher.SchMatcherFuncList(new Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__nfuipe_efdmbsbujpo_mtq.IndexedAction.KnownCallMatcher(env), ((Zenletia.Kablok.Runtime.matcher.SchMatcherFuncList) null)), ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) exp.car), cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.matcher.SchMatcherInternalFunction(SymbolRegistry.Sch, new Zenletia.Kablok.Runtime.matcher.SchMatcherFuncList(new Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__nfuipe_efdmbsbujpo_mtq.IndexedAction.KnownCallMatcher(env), ((Zenletia.Kablok.Runtime.matcher.SchMatcherFuncList) null)), ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) exp.car), env));
			}
			else {
				return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Body of rule 0: a successful match is the whole answer, so it yields TRUE. A failed
		/// match is handled by apply's fallback instead.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable KnownCallResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
		}
		/// <summary>
		/// Continuation for the GenericInternalFunction objects this closure creates. Labels 0 and
		/// 2 run the rule-0 and rule-3 bodies on the frame at the head of arg. Label 1 continues
		/// the rule-3 argument match with the state saved by MatchOverrideModsArgs.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg){
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result =  null;
			switch (label) {
			case 0:
				// The adjoined environment passes through the static
				// InternalFunction.addjoinresult and is read in the very next statement.
				Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
				result = KnownCallResult(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,
					(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]); 
				break;
			case 1:
				// Here arg is itself the frame from the first pattern, and state holds the
				// remaining arguments, env and globals in that order.
				result = BindCompleteMapName((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],
					(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
					(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],
					(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]); 
				break;
			case 2:
				Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
				result = ComputeOverrideMods(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,
					(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]); 
				break;
			}
			return result;
		}
		/// <summary>
		/// Runs the rule chosen by closureid on args, where exp is the caller's expression. When
		/// exp is not CallXOperator, rules 0 and 3 run their body once on the first matching frame;
		/// when it is CallXOperator, they run it for every frame through call. Rules 1 and 2 always
		/// use the first frame. When matching fails, a CallXOperator caller gets the empty stream,
		/// a symbol exp is returned unchanged, and any other exp raises OutOfTheLanguageException.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result =  null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifresult = null;
			switch (closureid) {

			case 3: 
				ifresult = (MatchOverrideModsArgs(args, env, globals));
				if (ifresult!= Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
					if (exp!=SymbolRegistry.CallXOperator) {
						result = ComputeOverrideMods(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) ifresult.getHead()), globals);
					} else {
						// The state array carries only globals, because call label 2 takes the
						// frame from arg and the environment from the closure.
						result = ifresult.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, new object[]{(Zenletia.Kablok.Runtime.evaluator.Globals)globals}));
					}
				}
				break;

			// Nil-parent lookup; this rule has no CallXOperator branch.
			case 2: 
				ifresult = (MatchNilParentArgs(args, env, globals));
				if (ifresult!= Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
					result = NilParentLookup(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) ifresult.getHead()), globals);
				}
				break;

			// Method-handle lookup; this rule has no CallXOperator branch either.
			case 1: 
				ifresult = (MatchMethodLookupArgs(args, env, globals));
				if (ifresult!= Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
					result = LookupMethodHandle(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) ifresult.getHead()), globals);
				}
				break;

			case 0: 
				ifresult = (MatchKnownCallArgs(args, env, globals));
				if (ifresult!= Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
					if (exp!=SymbolRegistry.CallXOperator) {
						result = KnownCallResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) ifresult.getHead()), globals);
					} else {
						// Call label 0 runs KnownCallResult for each frame, so a CallXOperator
						// caller gets one TRUE per successful match.
						result = ifresult.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[]{(Zenletia.Kablok.Runtime.evaluator.Globals)globals}));
					}
				}
				break;
			}
		// Fallback when the pattern rejected args, so no rule body has run.
		if (ifresult == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
			if (exp==SymbolRegistry.CallXOperator) {
				result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom){
				// A symbol stands as its own result when no rule applies.
				result = exp;
			}
			else {
				// Any other expression cannot be answered by this closure and is reported along
				// with the offending exp.
				throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			}
		}
			return result;
		}
	/// <summary>
	/// Matcher for a form headed by DollarCall whose first element is a DollarId form naming one of
	/// three fixed callees; any further elements are bound as the segment P. Example: (DollarCall
	/// (DollarId N) a b), with N equal to FirstCalleeName, gives a frame with P bound to a b.
	/// </summary>
	[System.Serializable]
	public class KnownCallMatcher : Zenletia.Kablok.Runtime.matcher.SchMatcherFunc
	{
		/// <summary>
		/// Set by the constructor; the match methods read the env parameter they receive, which
		/// shadows this field.
		/// </summary>
		private Zenletia.Kablok.Runtime.evaluator.environments.Environment env = null;
		public KnownCallMatcher(Zenletia.Kablok.Runtime.evaluator.environments.Environment e) {
			env=e;
		}
		/// <summary>
		/// Rejects any form not headed by DollarCall; otherwise the remaining elements go to
		/// MatchCallParts.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchDollarCall(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolRegistry.DollarCall))!=null) {
				return MatchCallParts(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
			}
			else {
				return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
		/// <summary>
		/// Needs at least one element. The first must be a DollarId form, and the rest, possibly
		/// none, are bound to P through call label 2 with cdr, env and globals saved as state.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCallParts(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if (exp != ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
				return (MatchCalleeId(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) exp.car), cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, new object[]{ (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp.cdr, (Zenletia.Kablok.Runtime.evaluator.environments.Environment) env, (Zenletia.Kablok.Runtime.evaluator.Globals) globals})));
			}
			else {
				return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
		/// <summary>
		/// The segment starts at the first remaining argument, so exp serves as both the list and
		/// the segment start.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return (BindArgumentsSegment(exp, exp, cframe, env, globals));
		}
		/// <summary>
		/// All remaining elements go into one SegmentAtom under P, so calls with any number of
		/// arguments match.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindArgumentsSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.P, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))); 
			return cframe;
		}
		/// <summary>
		/// Accepts only a DollarId form and passes its elements on.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCalleeId(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolRegistry.DollarId))!=null) {
				return MatchCalleeIdArgument(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
			}
			else {
				return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
		/// <summary>
		/// Exactly one element must follow DollarId; it is the callee name to compare.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCalleeIdArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if (exp != ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && exp.cdr == ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
				return (MatchCalleeName(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) exp.car), cframe, env, globals));
			}
			else {
				return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
		/// <summary>
		/// Tries the three allowed names as alternatives. The first comparison runs now. The second
		/// and third are wrapped in a GenericPromise chain, labels 1 then 0, and merged with
		/// interleave. Each comparison that succeeds contributes the unchanged frame; the name
		/// itself is never bound.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCalleeName(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			// Keeps the incoming frame for the deferred alternatives.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame icframe = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable iresult = null;
			iresult = MatchFirstCallee(exp, cframe, env, globals);
			return iresult.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 1, new object[]{(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) exp,(Zenletia.Kablok.Runtime.evaluator.environments.Frame) icframe,(Zenletia.Kablok.Runtime.evaluator.environments.Environment) env,(Zenletia.Kablok.Runtime.evaluator.Globals) globals}));
		}
		/// <summary>
		/// Third alternative: equalp against ResourceStrings.ThirdCalleeName, returning the frame
		/// unchanged on a match.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchThirdCallee(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if (!exp.equalp(ResourceStrings.ThirdCalleeName)) {
				return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			else {
				return cframe;
			}
		}
		/// <summary>
		/// Second alternative, the same test against ResourceStrings.SecondCalleeName.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSecondCallee(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if (!exp.equalp(ResourceStrings.SecondCalleeName)) {
				return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			else {
				return cframe;
			}
		}
		/// <summary>
		/// First alternative, the same test against ResourceStrings.FirstCalleeName.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstCallee(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if (!exp.equalp(ResourceStrings.FirstCalleeName)) {
				return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			else {
				return cframe;
			}
		}
		/// <summary>
		/// Labels 0 and 1 evaluate the deferred name alternatives from the saved exp, frame, env
		/// and globals. Label 1 also wraps label 0 in another promise, so the third check follows
		/// the second. Label 2 binds the call's arguments on the frame produced by MatchCalleeId.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg){
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result =  null;
			switch (label) {
			case 0:
				result = MatchThirdCallee((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],
					(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],
					(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],
					(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]); 
				break;
			case 1:
				result = (MatchSecondCallee((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],
					(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],
					(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],
					(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 0, new object[]{(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],
					(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],
					(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],
					(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]}))); 
				break;
			case 2:
				result = BindArguments((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],
					(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
					(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],
					(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]); 
				break;
			}
			return result;
		}
		/// <summary>
		/// Matcher entry: the whole expression must be a DollarCall form.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return MatchDollarCall(exp, cframe, env, globals); 
		}
	}
	}
}
