/*
 * Holds six Kablok closures in one class, picked by closureid: 0 handles a module and its scopes,
 * 1 adds a binding to a target scope, 2 builds a function type, 3 converts one argument type, 4
 * builds a class from a name and fields, and 5 converts one field. apply first checks the argument
 * list against a fixed shape with a Match…Args method, which returns a Frame or
 * KStream.theEmptyStream. On a match it adjoins the Frame to the captured environment and runs the
 * body. The bodies pass data through variables defined in that environment, so a step reads what
 * an earlier step defined. Conditional branches resume through ifmethod labels, and delayed
 * alternatives resume through call.
 */
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures5
{
	/// <summary>
	/// ClosureAtom whose behavior depends on closureid. Bodies create new instances with ids 1, 3
	/// and 5 over the current env, so those closures see the variables bound at that moment when
	/// they are later applied.
	/// </summary>
	[System.Serializable()]
	public class FileProcedure: ClosureAtom{

		/// <summary>
		/// Branch bodies for ifinternalfunction continuations built in ProcessModule. Labels come
		/// in pairs, one per outcome of the preceding test: 78/77, 82/81, 80/79 and 84/83.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals) {
			Flowable result = null; 
			switch(label){
				case 83:{
					result = Globals.TRUE;
					break;
				}
				case 84:{
					// Builds a list by running theexecuting on (Vbtable (ToSeg)) with Frame and
					// applying the result to no arguments. That list goes to MapSegment together
					// with a new closure 1, which accepts only three-argument calls that end in
					// AddToTargetScope.
					result = env.lookupVariable(TyperSymbols.MapSegment).apply((new FileProcedure(1, env, globals)).crossCons(MUtils.theexecuting((new Compound(TyperSymbols.Vbtable, (new Compound(TyperSymbols.ToSeg, (Compound) Compound.nil)))), env.lookupVariable(TyperSymbols.FrameSymbol)).apply((Compound) Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
					break;
				}
				case 81:{
					result = Globals.FALSE;
					break;
				}
				case 82:{
					// Compares Frame with Mod through EqualP. Labels 80 and 79 then map the
					// comparison to a constant boolean, which is this branch's result.
					result = env.lookupVariable(TyperSymbols.EqualP).apply(env.lookupVariable(TyperSymbols.FrameSymbol).crossCons(env.lookupVariable(TyperSymbols.ModSymbol).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(80, 79, this, env, globals));
					break;
				}
				case 79:{
					result = Globals.TRUE;
					break;
				}
				case 80:{
					result = Globals.FALSE;
					break;
				}
				case 77:{
					// Mod is taken from Module through AmpId here, or through AmpType under label
					// 78. Which of the two runs depends on the ClassType test against 2 in
					// ProcessModule.
					result = env.setVariable(TyperSymbols.ModSymbol, env.lookupVariable(TyperSymbols.AmpId).apply(env.lookupVariable(TyperSymbols.ModuleSymbol).crossCons(Compound.nil), null, globals));
					break;
				}
				case 78:{
					result = env.setVariable(TyperSymbols.ModSymbol, env.lookupVariable(TyperSymbols.AmpType).apply(env.lookupVariable(TyperSymbols.ModuleSymbol).crossCons(Compound.nil), null, globals));
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Accepts exactly two arguments, binding NameSymbol and then Fields in order. Any other
		/// count returns the empty stream, which apply treats as no match.
		/// </summary>
		public Flowable MatchBuildClassArgs (Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil; 
			if (exp.Length() == (int) 2) {
				cframe = cframe.addBinding(new Binding(TyperSymbols.NameSymbol, exp.car));
				exp = (Compound) exp.cdr;
				cframe = cframe.addBinding(new Binding(TyperSymbols.Fields, exp.car));
				exp = (Compound) exp.cdr;
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Hands a new closure 5 and Fields to MapSegment and stores the result as ConvFields. It
		/// then applies TyperBuildUtClass to Name and ConvFields. Each define is forced before the
		/// next line reads that variable.
		/// </summary>
		public Flowable BuildClass (Environment env, Globals globals) {
			((Sexp) env.defineVariable(TyperSymbols.ConvFields, env.lookupVariable(TyperSymbols.MapSegment).apply((new FileProcedure(5, env, globals)).crossCons(env.lookupVariable(TyperSymbols.Fields).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(TyperSymbols.ResultEval, env.lookupVariable(TyperSymbols.TyperBuildUtClass).apply(env.lookupVariable(TyperSymbols.NameSymbol).crossCons(env.lookupVariable(TyperSymbols.ConvFields).crossCons(Compound.nil)), null, globals))).forceAllSolutions();

			return env.lookupVariable(TyperSymbols.ResultEval);
		}
		/// <summary>
		/// Matches a single-element list only: (f) binds XSymbol to f, while () or (f g) fail.
		/// </summary>
		public Flowable MatchFieldArgs (Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil; 
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				cframe = cframe.addBinding(new Binding(TyperSymbols.XSymbol, exp.car));
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		public Flowable ConvertField (Environment env, Globals globals) {
			return this.ConvertFieldCases(env, globals);
		}
		/// <summary>
		/// Tries the nested shape before the plain two-argument shape, because (EPair n (EPair t
		/// v)) also has two arguments and would otherwise be converted as a typed pair. For
		/// example, (EPair id (EPair int 0)) gives EPair(id, LongKeyword()), and (EPair id str)
		/// gives EPair(id, ConvertType(str)).
		/// </summary>
		public Flowable ConvertFieldCases (Environment env, Globals globals) {
			var exp = (Sexp) env.lookupVariable(TyperSymbols.XSymbol).getHead(); 
			Flowable SubstHead_ = null; 
			Frame cframe = PairFrame.nil; 
			if ((SubstHead_ = MatchNestedPair(exp, cframe, env, globals)) != KStream.theEmptyStream) {
				env = env.adjoin((Frame) SubstHead_.getHead());
				return env.lookupVariable(TyperSymbols.EPair).apply(env.lookupVariable(TyperSymbols.NameSymbol).crossCons(env.lookupVariable(TyperSymbols.LongKeyword).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
			}
			else if ((SubstHead_ = MatchTypedPair(exp, cframe, env, globals)) != KStream.theEmptyStream) {
				env = env.adjoin((Frame) SubstHead_.getHead());
				return env.lookupVariable(TyperSymbols.EPair).apply(env.lookupVariable(TyperSymbols.NameSymbol).crossCons(env.lookupVariable(TyperSymbols.ConvertType).apply(env.lookupVariable(TyperSymbols.TypeSymbol).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
			}
			else {
				// A field matching neither shape converts to nil rather than failing.
				SubstHead_ = PairFrame.nil;
				return Compound.nil;
			}
		}
		/// <summary>
		/// Requires the EPair functor with exactly two arguments, bound to NameSymbol and
		/// TypeSymbol.
		/// </summary>
		public Flowable MatchTypedPair (Sexp exp, Frame cframe, Environment env, Globals globals) {
			Sexp functor = null;
			if ((functor = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.EPair)) != null)
				return this.MatchTypedPairArgs(((Compound) functor).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchTypedPairArgs (Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp.Length() == (int) 2) {
				cframe = cframe.addBinding(new Binding(TyperSymbols.NameSymbol, exp.car));
				exp = (Compound) exp.cdr;
				cframe = cframe.addBinding(new Binding(TyperSymbols.TypeSymbol, exp.car));
				exp = (Compound) exp.cdr;
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Same functor test as MatchTypedPair, but the second argument must itself be an EPair
		/// form.
		/// </summary>
		public Flowable MatchNestedPair (Sexp exp, Frame cframe, Environment env, Globals globals) {
			Sexp functor = null;
			if ((functor = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.EPair)) != null)
				return this.MatchNestedPairArgs(((Compound) functor).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// The first argument becomes NameSymbol. Exactly one more argument must follow, and it is
		/// handed to MatchInnerPair. An empty list or three or more arguments fail.
		/// </summary>
		public Flowable MatchNestedPairArgs (Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp != Compound.nil) {
				cframe = cframe.addBinding(new Binding(TyperSymbols.NameSymbol, exp.car));
				exp = (Compound) exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
				return this.MatchInnerPair(exp.car, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchInnerPair (Sexp exp, Frame cframe, Environment env, Globals globals) {
			Sexp functor = null;
			if ((functor = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.EPair)) != null)
				return this.MatchInnerPairArgs(((Compound) functor).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Binds the first argument as TypeSymbol and everything after it as a segment. (EPair t a
		/// b) therefore binds TypeSymbol to t and ValueSymbol to the segment (a b).
		/// </summary>
		public Flowable MatchInnerPairArgs (Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp != Compound.nil) {
				cframe = cframe.addBinding(new Binding(TyperSymbols.TypeSymbol, exp.car));
				exp = (Compound) exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			return this.BindValueSegment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Returns cframe extended with ValueSymbol bound to a SegmentAtom that runs from exp to
		/// the end of the list. This always succeeds, even when exp is empty.
		/// </summary>
		public Flowable BindValueSegment (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(TyperSymbols.ValueSymbol, new SegmentAtom(exp, Compound.nil)));
		/// <summary>
		/// Exactly three arguments, bound in order to ArgsSymbol, ExtendableArg and Ret.
		/// </summary>
		public Flowable MatchFunctionArgs (Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil; 
			if (exp.Length() == (int) 3) {
				cframe = cframe.addBinding(new Binding(TyperSymbols.ArgsSymbol, exp.car));
				exp = (Compound) exp.cdr;
				cframe = cframe.addBinding(new Binding(TyperSymbols.ExtendableArg, exp.car));
				exp = (Compound) exp.cdr;
				cframe = cframe.addBinding(new Binding(TyperSymbols.Ret, exp.car));
				exp = (Compound) exp.cdr;
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// RetType is GetInitial of the converted Ret. ArgsTypes comes from MapSegment with a new
		/// closure 3 over Args. Both are forced in this order because the final expression reads
		/// them.
		/// </summary>
		public Flowable BuildFunctionType (Environment env, Globals globals) {
			((Sexp) env.defineVariable(TyperSymbols.RetType, env.lookupVariable(TyperSymbols.GetInitial).apply(env.lookupVariable(TyperSymbols.ConvertType).apply(env.lookupVariable(TyperSymbols.Ret).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(TyperSymbols.ArgsTypes, env.lookupVariable(TyperSymbols.MapSegment).apply((new FileProcedure(3, env, globals)).crossCons(env.lookupVariable(TyperSymbols.ArgsSymbol).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			
			// ExtendableArg is appended after the converted argument types, not converted itself.
			// For Args (a b) and extra e, the result is ArrowKeyword(StarKeyword(ta, tb, e),
			// RetType), which is also stored in TyperLastEvaluatedFunc.
			return env.setVariable(TyperSymbols.TyperLastEvaluatedFunc, env.lookupVariable(TyperSymbols.ArrowKeyword).apply(env.lookupVariable(TyperSymbols.StarKeyword).apply(env.lookupVariable(TyperSymbols.ArgsTypes).crossAppend(env.lookupVariable(TyperSymbols.ExtendableArg).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.RetType).crossCons(Compound.nil)), null, globals));
		}
		public Flowable MatchArgTypeArgs (Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil; 
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				cframe = cframe.addBinding(new Binding(TyperSymbols.XSymbol, exp.car));
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		public Flowable ConvertArgType (Environment env, Globals globals) {
			return this.ConvertArgTypeCases( env, globals);
		}
		/// <summary>
		/// A (Bang v) argument is wrapped again with BangKeyword around the unconverted v. Every
		/// other argument goes through ConvertType and ResolveArgType.
		/// </summary>
		public Flowable ConvertArgTypeCases (Environment env, Globals globals) {
			var exp = (Sexp) env.lookupVariable(TyperSymbols.XSymbol).getHead(); 
			Flowable SubstHead_ = null; 
			Frame cframe = PairFrame.nil; 
			if ((SubstHead_ = this.MatchBang(exp, cframe, env, globals)) != KStream.theEmptyStream) {
				env = env.adjoin((Frame) SubstHead_.getHead());
				return env.lookupVariable(TyperSymbols.BangKeyword).apply(env.lookupVariable(TyperSymbols.ValueSymbol).crossCons(Compound.nil), null, globals);
			}
			else {
				// Adjoining the empty frame adds no bindings. It keeps this branch parallel to the
				// matched one before the fallback runs.
				SubstHead_ = PairFrame.nil;
				env = env.adjoin((Frame) SubstHead_.getHead());
				return this.ConvertPlainArgType(env, globals);
			}
		}
		/// <summary>
		/// Unlike the Cases methods, this passes the whole XSymbol value to ConvertType rather than
		/// its head.
		/// </summary>
		public Flowable ConvertPlainArgType (Environment env, Globals globals) {
			((Sexp) env.defineVariable(TyperSymbols.ArgType, env.lookupVariable(TyperSymbols.ConvertType).apply(env.lookupVariable(TyperSymbols.XSymbol).crossCons(Compound.nil), null, globals))).forceAllSolutions();
			return ResolveArgType(env, globals);
		}
		/// <summary>
		/// A class or instance type is returned as it is, a bare SameAsFuncReturn form is replaced
		/// by calling SameAsFuncReturn with no arguments, and any other type goes through
		/// GetInitial.
		/// </summary>
		public Flowable ResolveArgType (Environment env, Globals globals) {
			var exp = (Sexp) env.lookupVariable(TyperSymbols.ArgType).getHead(); 
			Flowable SubstHead_ = null; 
			Frame cframe = PairFrame.nil; 
			if ((SubstHead_ = MatchClassOrInstance(exp, cframe, env, globals)) != KStream.theEmptyStream) {
				env = env.adjoin((Frame) SubstHead_.getHead());
				return env.lookupVariable(TyperSymbols.ArgType);
			}
			else if ((SubstHead_ = MatchSameAsReturn(exp, cframe, env, globals)) != KStream.theEmptyStream) {
				env = env.adjoin((Frame) SubstHead_.getHead());
				return env.lookupVariable(TyperSymbols.SameAsFuncReturn).apply(Compound.nil, null, globals);
			}
			else {
				SubstHead_ = PairFrame.nil;
				env = env.adjoin((Frame) SubstHead_.getHead());
				return env.lookupVariable(TyperSymbols.GetInitial).apply(env.lookupVariable(TyperSymbols.ArgType).crossCons(Compound.nil), null, globals);
			}
		}
		public Flowable MatchSameAsReturn (Sexp exp, Frame cframe, Environment env, Globals globals) {
			Sexp functor = null;
			if ((functor = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.SameAsFuncReturn)) != null)
				return this.MatchSameAsReturnArgs(((Compound) functor).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Matches only when the form has no arguments, so (SameAsFuncReturn x) falls through to
		/// the GetInitial branch.
		/// </summary>
		public Flowable MatchSameAsReturnArgs (Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Combines the class match with a promise for the instance match. The state array must
		/// hold exp, the frame, env and globals in the order that call unpacks for label 1.
		/// </summary>
		public Flowable MatchClassOrInstance (Sexp exp, Frame cframe, Environment env, Globals globals) {
			var saved = cframe; 
			Flowable solutions = null; 
			solutions = MatchClass(exp, cframe, env, globals);
			return solutions.interleave((Forzable) new GenericPromise(this, 1, new object[] { exp, saved, env, globals }));
		}
		public Flowable DelayedMatchInstance (Sexp exp, Frame cframe, Environment env, Globals globals) => this.MatchInstance(exp, cframe, env, globals);
		public Flowable MatchInstance (Sexp exp, Frame cframe, Environment env, Globals globals) {
			Sexp functor = null;
			if ((functor = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.InstanceKeyword)) != null)
				return this.MatchInstanceArgs(((Compound) functor).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchInstanceArgs (Compound exp, Frame cframe, Environment env, Globals globals) => this.BindInstanceSegment(exp, exp, cframe, env, globals);
		/// <summary>
		/// Binds ISymbol to the segment of all instance arguments. Like the other segment binders,
		/// it matches any argument count.
		/// </summary>
		public Flowable BindInstanceSegment (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(TyperSymbols.ISymbol, new SegmentAtom(exp, Compound.nil)));
		public Flowable MatchClass (Sexp exp, Frame cframe, Environment env, Globals globals) {
			Sexp functor = null;
			if ((functor = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ClassKeyword)) != null)
				return this.MatchClassKeywordArgs(((Compound) functor).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchClassKeywordArgs (Compound exp, Frame cframe, Environment env, Globals globals) => this.BindClassSegment(exp, exp, cframe, env, globals);
		/// <summary>
		/// Same as BindInstanceSegment, but binds CSymbol for a class form.
		/// </summary>
		public Flowable BindClassSegment (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(TyperSymbols.CSymbol, new SegmentAtom(exp, Compound.nil)));
		public Flowable MatchBang (Sexp exp, Frame cframe, Environment env, Globals globals) {
			Sexp functor = null;
			if ((functor = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.BangKeyword)) != null)
				return this.MatchBangArgs(((Compound) functor).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchBangArgs (Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				cframe = cframe.addBinding(new Binding(TyperSymbols.ValueSymbol, exp.car));
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Exactly three arguments, bound in order to ModuleSymbol, SourceScope and TargetScope.
		/// </summary>
		public Flowable MatchModuleArgs (Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil; 
			if (exp.Length() == (int) 3) {
				cframe = cframe.addBinding(new Binding(TyperSymbols.ModuleSymbol, exp.car));
				exp = (Compound) exp.cdr;
				cframe = cframe.addBinding(new Binding(TyperSymbols.SourceScope, exp.car));
				exp = (Compound) exp.cdr;
				cframe = cframe.addBinding(new Binding(TyperSymbols.TargetScope, exp.car));
				exp = (Compound) exp.cdr;
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Evaluates TypeOfClass of Module in ExtSymboltableEnvStar and stores it as ClassType. It
		/// then defines Mod as nil before the branch at labels 78/77 sets it.
		/// </summary>
		public Flowable ProcessModule (Environment env, Globals globals) {
			((Sexp) env.defineVariable(TyperSymbols.ClassType, env.lookupVariable(TyperSymbols.Eval).apply(env.lookupVariable(TyperSymbols.TypeOfClass).apply(env.lookupVariable(TyperSymbols.ModuleSymbol).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(TyperSymbols.ExtSymboltableEnvStar).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(TyperSymbols.ModSymbol, Compound.nil)).forceAllSolutions();
			// Compares ClassType with the integer constant Two to choose between the AmpType and
			// AmpId labels. The result is forced so Mod is set before Frame is computed from it.
			env.lookupVariable(TyperSymbols.EqualP).apply(env.lookupVariable(TyperSymbols.ClassType).crossCons(((Sexp) AtomConstants.Two).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(78, 77, this, env, globals)).forceAllSolutions();
			((Sexp) env.defineVariable(TyperSymbols.FrameSymbol, MUtils.the_sexecuting(TyperSymbols.BoundTo, env.lookupVariable(TyperSymbols.SourceScope)).apply(env.lookupVariable(TyperSymbols.ModSymbol).crossCons(Compound.nil), null, globals))).forceAllSolutions();
			// Runs two conditionals in sequence. The class-frame test feeds labels 82/81, which
			// may compare Frame with Mod, and that boolean then selects label 84, which copies
			// bindings, or label 83, which returns TRUE.
			return IsClassFrame(env, globals).flatmap(new ifinternalfunction(82, 81, this, env, globals)).flatmap(new ifinternalfunction(84, 83, this, env, globals));
		}
		/// <summary>
		/// Only whether a match exists matters here: the frame of bindings from the class or
		/// instance match is discarded and a constant boolean is returned.
		/// </summary>
		public Flowable IsClassFrame (Environment env, Globals globals) {
			var exp = (Sexp) env.lookupVariable(TyperSymbols.FrameSymbol).getHead(); 
			Flowable SubstHead_ = null; 
			Frame cframe = PairFrame.nil; 
			if ((SubstHead_ = MatchFrameClassOrInstance(exp, cframe, env, globals)) != KStream.theEmptyStream)
				return Globals.TRUE;
			else {
				SubstHead_ = PairFrame.nil;
				return Globals.FALSE;
			}
		}
		/// <summary>
		/// Mirrors MatchClassOrInstance but binds SSymbol and TSymbol. The promise uses label 0, so
		/// call must unpack the same four-element state.
		/// </summary>
		public Flowable MatchFrameClassOrInstance (Sexp exp, Frame cframe, Environment env, Globals globals) {
			var saved = cframe; 
			Flowable solutions = null; 
			solutions = MatchFrameClass(exp, cframe, env, globals);
			return solutions.interleave((Forzable) new GenericPromise(this, 0, new object[] { exp, saved, env, globals }));
		}
		public Flowable DelayedMatchFrameInstance (Sexp exp, Frame cframe, Environment env, Globals globals) => this.MatchFrameInstance(exp, cframe, env, globals);
		public Flowable MatchFrameInstance (Sexp exp, Frame cframe, Environment env, Globals globals) {
			Sexp functor = null;
			if ((functor = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.InstanceKeyword)) != null)
				return this.MatchFrameInstanceArgs(((Compound) functor).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchFrameInstanceArgs (Compound exp, Frame cframe, Environment env, Globals globals) => this.BindFrameInstanceSegment(exp, exp, cframe, env, globals);
		public Flowable BindFrameInstanceSegment (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(TyperSymbols.TSymbol, new SegmentAtom(exp, Compound.nil)));
		public Flowable MatchFrameClass (Sexp exp, Frame cframe, Environment env, Globals globals) {
			Sexp functor = null;
			if ((functor = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ClassKeyword)) != null)
				return this.MatchFrameClassArgs(((Compound) functor).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchFrameClassArgs (Compound exp, Frame cframe, Environment env, Globals globals) => this.BindFrameClassSegment(exp, exp, cframe, env, globals);
		public Flowable BindFrameClassSegment (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(TyperSymbols.SSymbol, new SegmentAtom(exp, Compound.nil)));
		/// <summary>
		/// Three arguments: the first is bound to ListStar, and the next two go to ValueSymbol and
		/// ValSymbol, which AddToTargetScope reads.
		/// </summary>
		public Flowable MatchBindingArgs (Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil; 
			if (exp.Length() == (int) 3) {
				cframe = cframe.addBinding(new Binding(TyperSymbols.ListStar, exp.car));
				exp = (Compound) exp.cdr;
				cframe = cframe.addBinding(new Binding(TyperSymbols.ValueSymbol, exp.car));
				exp = (Compound) exp.cdr;
				cframe = cframe.addBinding(new Binding(TyperSymbols.ValSymbol, exp.car));
				exp = (Compound) exp.cdr;
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Builds LeftArrow(Value, Val) and sends AddBinding with it to TargetScope. The result of
		/// that send is returned.
		/// </summary>
		public Flowable AddToTargetScope (Environment env, Globals globals) => MUtils.the_sexecuting(TyperSymbols.AddBinding, env.lookupVariable(TyperSymbols.TargetScope)).apply(env.lookupVariable(TyperSymbols.LeftArrow).apply(env.lookupVariable(TyperSymbols.ValueSymbol).crossCons(env.lookupVariable(TyperSymbols.ValSymbol).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals);

		/// <summary>
		/// Selects which Match/body pair apply runs. It is set only by the constructor.
		/// </summary>
		private int closureid = 0;
		
		public FileProcedure (int cid, Environment env, Globals globals) : base (env) {
			this.closureid = cid;
		}

		/// <summary>
		/// Resumes GenericPromise instances created in this class. Label 0 runs the delayed
		/// frame-instance match and label 1 the delayed instance match, casting the state in the
		/// order the promises stored it.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg) {
			Flowable result = null; 
			switch(label){
				case 0:{
					result = DelayedMatchFrameInstance((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
					break;
				}
				case 1:{
					result = DelayedMatchInstance((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Dispatches on closureid. Each case first matches args and runs its body only on a match,
		/// in an env extended by the matched frame.
		/// </summary>
		public override Flowable apply  (Compound args, Flowable exp, Globals globals) {
			Flowable result = null; 
			Flowable frame = null; 
			switch(closureid){
				case 5:{
					frame = MatchFieldArgs(args, env, globals);
					if (frame != KStream.theEmptyStream)
						result = ConvertField(env.adjoin((Frame) frame.getHead()), globals);
					break;
				}
				case 3:{
					frame = MatchArgTypeArgs(args, env, globals);
					if (frame != KStream.theEmptyStream)
						result = ConvertArgType(env.adjoin((Frame) frame.getHead()), globals);
					break;
				}
				case 1:{
					frame = MatchBindingArgs(args, env, globals);
					if (frame != KStream.theEmptyStream)
						result = AddToTargetScope(env.adjoin((Frame) frame.getHead()), globals);
					break;
				}
				case 4:{
					frame = MatchBuildClassArgs(args, env, globals);
					if (frame != KStream.theEmptyStream)
						result = BuildClass(env.adjoin((Frame) frame.getHead()), globals);
					break;
				}
				case 2:{
					frame = MatchFunctionArgs(args, env, globals);
					if (frame != KStream.theEmptyStream)
						result = BuildFunctionType(env.adjoin((Frame) frame.getHead()), globals);
					break;
				}
				case 0:{
					frame = MatchModuleArgs(args, env, globals);
					if (frame != KStream.theEmptyStream)
						result = ProcessModule(env.adjoin((Frame) frame.getHead()), globals);
					break;
				}
			}
			// On a failed match, a CallXOperator expression yields the empty stream and any other
			// symbol is returned unchanged. Anything else throws OutOfTheLanguageException.
			if (frame == KStream.theEmptyStream) {
				if (exp == TyperSymbols.CallXOperator)
					result = KStream.theEmptyStream;
				else if (exp is SymbolAtom)
					result = exp;
				else
					throw new OutOfTheLanguageException(exp);
			}
			return result;
		}
	}
}
